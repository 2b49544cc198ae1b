/*
 * Code-behind for a WPF window; its constructor only loads the XAML-defined content.
 */
using System.Windows;

namespace GeneralView.Views.WriteSub
{
    /// <summary>
    /// Ph5000Rank1View.xaml 的交互逻辑
    /// </summary>
    public partial class Ph5000Rank1View : Window
    {
        public Ph5000Rank1View()
        {
            InitializeComponent();
        }
    }
}
