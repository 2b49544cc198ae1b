/*
 * Code-behind for a WPF window whose constructor just loads the XAML markup.
 */
using System.Windows;

namespace GeneralView.Views.WriteSub
{
    /// <summary>
    /// Serial1800Inverter.xaml 的交互逻辑
    /// </summary>
    public partial class Serial1800Inverter : Window
    {
        public Serial1800Inverter()
        {
            InitializeComponent();
        }
    }
}
