/*
 * Code-behind for a WPF window; its constructor only loads the XAML layout through
 * InitializeComponent.
 */
using System.Windows;

namespace GeneralView.Views.WriteSub
{
    /// <summary>
    /// Pc1800Rank3View.xaml 的交互逻辑
    /// </summary>
    public partial class Pc1800Rank3View : Window
    {
        public Pc1800Rank3View()
        {
            InitializeComponent();
        }
    }
}
