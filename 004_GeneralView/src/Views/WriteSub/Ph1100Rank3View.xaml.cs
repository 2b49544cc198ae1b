using System.Windows;
using Domin.Entities;

namespace GeneralView.Views.WriteSub
{
    /// <summary>
    /// Ph1100Rank3View.xaml 的交互逻辑
    /// </summary>
    public partial class Ph1100Rank3View : Window
    {
        /// <summary>
        /// The live device, set after construction; the view shows its clock as it is read.
        /// </summary>
        public static readonly DependencyProperty DeviceProperty =
            DependencyProperty.Register(nameof(Device), typeof(Ph1100M), typeof(Ph1100Rank3View), new PropertyMetadata(null));

        public Ph1100M Device
        {
            get => (Ph1100M)GetValue(DeviceProperty);
            set => SetValue(DeviceProperty, value);
        }

        public Ph1100Rank3View()
        {
            InitializeComponent();
        }
    }
}
