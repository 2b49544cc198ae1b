/*
 * Code-behind for a WPF window whose constructor only loads its XAML content.
 */
using System.Windows;

namespace GeneralView.Views.WriteSub
{
    /// <summary>
    /// Ph1100Rank2View.xaml 的交互逻辑
    /// </summary>
    public partial class Ph1100Rank2View : Window
    {
        public Ph1100Rank2View()
        {
            InitializeComponent();
        }
    }
}
