/*
 * Code-behind for a WPF page whose constructor only loads its XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;

namespace iEdge4
{
    /// <summary>
    /// ColorPick.xaml 的交互逻辑
    /// </summary>
    public partial class ColorPick : Page
    {
        public ColorPick()
        {
            InitializeComponent();
        }
    }
}
