/*
 * A WPF window whose code-behind only loads its XAML layout, adding no behavior.
 */
using System.CodeDom;
using System.Windows;

namespace CALMENO.Controls
{
    /// <summary>
    /// ScreenTip.xaml 的交互逻辑
    /// </summary>
    public partial class ScreenTip : Window
    {
        public ScreenTip()
        {
            InitializeComponent();
        }
    }
}
