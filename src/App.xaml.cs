/*
 * Loads dependency assemblies that are embedded as manifest resources whenever the runtime cannot
 * find them on disk. The static constructor hooks AssemblyResolve before any App instance exists.
 * The handler then maps the requested name to a resource name, reads that whole resource and loads
 * the assembly from its bytes.
 */
using System;
using System.Reflection;
using System.Windows;

namespace iEdge4
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App : Application
    {

        static App()
        {
            AppDomain.CurrentDomain.AssemblyResolve += OnResolveAssembly;
        }

        private static Assembly OnResolveAssembly(object sender, ResolveEventArgs args)
        {
            return _OnResolveAssembly(sender, args, ".dll");
        }

        private static Assembly _OnResolveAssembly(object sender, ResolveEventArgs args, string strSuffix)
        {
            Assembly executing = Assembly.GetExecutingAssembly();
            AssemblyName assemblyName = new AssemblyName(args.Name);

            string path = assemblyName.Name + strSuffix;
            // A satellite assembly with a specific culture is looked up under that culture's
            // folder; for example, Foo with culture zh-CN becomes "zh-CN\Foo.dll".
            if (assemblyName.CultureInfo.Equals(System.Globalization.CultureInfo.InvariantCulture) == false)
            {
                path = String.Format(@"{0}\{1}", assemblyName.CultureInfo, path);
            }

            using (System.IO.Stream stream = executing.GetManifestResourceStream(path))
            {
                // Returning null tells the runtime this handler cannot supply the assembly.
                if (stream == null)
                    return null;

                byte[] assemblyRawBytes = new byte[stream.Length];
                stream.Read(assemblyRawBytes, 0, assemblyRawBytes.Length);

                return Assembly.Load(assemblyRawBytes);
            }
        }
    }
}
