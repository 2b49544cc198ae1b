/*
 * Code-behind for a WPF window whose constructor only loads its XAML content.
 */
using System.Windows;

namespace GeneralView.Views.WriteSub
{
    /// <summary>
    /// Ph1000Rank1View.xaml 的交互逻辑
    /// </summary>
    public partial class Ph1000Rank1View : Window
    {
        public Ph1000Rank1View()
        {
            InitializeComponent();
        }
    }
}
