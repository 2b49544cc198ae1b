using System.Windows.Controls;

namespace GeneralView.Views.MainViews
{
    /// <summary>
    /// Shown in the main area while no port with a device is selected.
    /// </summary>
    public partial class EmptyView : UserControl
    {
        public EmptyView()
        {
            InitializeComponent();
        }
    }
}
