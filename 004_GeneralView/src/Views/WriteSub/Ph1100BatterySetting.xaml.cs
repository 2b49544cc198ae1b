using System.Collections.Generic;
using System.Windows;

namespace GeneralView.Views.WriteSub
{
    /// <summary>
    /// Ph1100BatterySetting.xaml 的交互逻辑
    /// </summary>
    public partial class Ph1100BatterySetting : Window
    {
        /// <summary>
        /// The register fields edit addressValue itself, which is the view model's AddressValue,
        /// so Confirm sees the edits.
        /// </summary>
        public Ph1100BatterySetting(Dictionary<int, object> addressValue)
        {
            InitializeComponent();
            RegisterGrid.DataContext = addressValue;
        }
    }
}
