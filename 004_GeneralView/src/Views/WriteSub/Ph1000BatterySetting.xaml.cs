/*
 * Code-behind for a WPF settings window; its constructor only loads the XAML layout through
 * InitializeComponent.
 */
using System.Windows;

namespace GeneralView.Views.WriteSub
{
    /// <summary>
    /// Ph1000BatterySetting.xaml 的交互逻辑
    /// </summary>
    public partial class Ph1000BatterySetting : Window
    {
        public Ph1000BatterySetting()
        {
            InitializeComponent();
        }
    }
}
