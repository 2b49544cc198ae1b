/*
 * Shows the About window and fills its Block text with a fixed version string when it is built.
 */
using System.Windows;
using System.Windows.Controls;



namespace GeneralView.Views
{
    /// <summary>
    /// About.xaml 的交互逻辑
    /// </summary>
    public partial class About : Window
    {
        public About()
        {
            InitializeComponent();
            Block.Text = "1.1.0.0";
        }
    }
}
