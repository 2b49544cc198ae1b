/*
 * Code-behind for a WPF window whose constructor just loads the XAML markup.
 */
using System.Windows;

namespace GeneralView.Views.WriteSub
{
    /// <summary>
    /// Ph1800Inverter.xaml 的交互逻辑
    /// </summary>
    public partial class Ph1800Inverter : Window
    {
        public Ph1800Inverter()
        {
            InitializeComponent();
        }
    }
}
