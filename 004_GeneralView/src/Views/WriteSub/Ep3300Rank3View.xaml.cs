/*
 * Code-behind for a WPF window; its constructor only loads the XAML layout through
 * InitializeComponent.
 */
using System.Windows;

namespace GeneralView.Views.WriteSub
{
    /// <summary>
    /// Ep3300Rank3View.xaml 的交互逻辑
    /// </summary>
    public partial class Ep3300Rank3View : Window
    {
        public Ep3300Rank3View()
        {
            InitializeComponent();
        }
    }
}
