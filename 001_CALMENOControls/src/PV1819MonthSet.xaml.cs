/*
 * Code-behind for a user control: it loads the XAML layout and registers an int dependency
 * property named Time for binding.
 */
using System.Windows;
using System.Windows.Controls;

namespace CALMENO.Controls
{
    /// <summary>
    /// PV1819MonthSet.xaml 的交互逻辑
    /// </summary>
    public partial class PV1819MonthSet : UserControl
    {
        /// <summary>
        /// Starts at 0; BindsTwoWayByDefault sends edits made inside the control back to a bound
        /// source without Mode=TwoWay.
        /// </summary>
        public static readonly DependencyProperty TimeProperty = DependencyProperty.Register(
        nameof(Time),
        typeof(int),
        typeof(PV1819MonthSet),
        new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnTimeChanged));
        public PV1819MonthSet()
        {
            InitializeComponent();
        }
        public int Time
        {
            private get => (int)GetValue(TimeProperty);
            set => SetValue(TimeProperty, value);
        }

        /// <summary>
        /// WPF invokes this on each change of Time, passing the old and new values in e.
        /// </summary>
        private static void OnTimeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PV1819MonthSet textControl = d as PV1819MonthSet;
            if (textControl != null)
            {
                if (e.NewValue is int val) textControl.Time = val;
            }
        }
    }
}
