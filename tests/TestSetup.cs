using System.Runtime.CompilerServices;
using System.Text;

namespace iEdge4.Tests
{
    /// <summary>
    /// The .NET Framework has gb2312 built in; on .NET the code pages are registered once, before
    /// Global (which reads gb2312) is first touched.
    /// </summary>
    internal static class TestSetup
    {
        [ModuleInitializer]
        internal static void Init()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        }
    }
}
