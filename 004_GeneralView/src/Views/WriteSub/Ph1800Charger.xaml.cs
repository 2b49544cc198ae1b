/*
 * Code-behind for a WPF window whose constructor only builds its XAML layout.
 */
using System.Windows;

namespace GeneralView.Views.WriteSub
{
    /// <summary>
    /// Ph1800Charger.xaml 的交互逻辑
    /// </summary>
    public partial class Ph1800Charger : Window
    {
        public Ph1800Charger()
        {
            InitializeComponent();
        }
    }
}
