    /*
     * Code-behind that only loads the control's XAML markup, adding no logic of its own.
     */
    using System.Windows.Controls;

namespace CALMENO.Controls
{
    /// <summary>
    /// Flash.xaml 的交互逻辑
    /// </summary>
    public partial class Flash : UserControl
    {
        public Flash()
        {
            InitializeComponent();
        }
    }
    
        
}
