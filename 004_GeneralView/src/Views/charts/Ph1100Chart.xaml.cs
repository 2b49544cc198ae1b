/*
 * Code-behind for a WPF window; its constructor only loads the XAML content.
 */
using System.Windows;

namespace GeneralView.Views.charts
{
    /// <summary>
    /// Ph1100Chart.xaml 的交互逻辑
    /// </summary>
    public partial class Ph1100Chart : Window
    {
        public Ph1100Chart()
        {
            InitializeComponent();
        }
    }
}
