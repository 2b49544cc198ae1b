/*
 * Code-behind for a WPF window; its constructor only loads the XAML-defined content.
 */
using System.Windows;

namespace GeneralView.Views.WriteSub
{
    /// <summary>
    /// Ph1100Rank1View.xaml 的交互逻辑
    /// </summary>
    public partial class Ph1100Rank1View : Window
    {
        public Ph1100Rank1View()
        {
            InitializeComponent();
        }
    }
}
