/*
 * Code-behind for a WPF window; its constructor only loads the XAML layout through
 * InitializeComponent.
 */
using System.Windows;

namespace GeneralView.Views
{
    /// <summary>
    /// Ph1000AutoTestView.xaml 的交互逻辑
    /// </summary>
    public partial class Ph1000AutoTestView : Window
    {
        public Ph1000AutoTestView()
        {
            InitializeComponent();
        }
    }
}
