using System.Windows;
using Domin.Entities;

namespace GeneralView.Views.WriteSub
{
    /// <summary>
    /// Ph5000Rank4View.xaml 的交互逻辑
    /// </summary>
    public partial class Ph5000Rank4View : Window
    {
        /// <summary>
        /// The device's live readings are shown beside the calibration coefficients.
        /// </summary>
        public Ph5000M Device { get; set; }

        public Ph5000Rank4View(Ph5000M device)
        {
            Device = device;
            InitializeComponent();
        }
    }
}
