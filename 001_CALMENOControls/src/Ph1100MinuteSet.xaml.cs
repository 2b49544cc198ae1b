    /*
     * Holds one integer Time dependency property, bound two-way by default, for the control's XAML
     * to display and change. Because the getter is private, code outside the class can set Time
     * but reads it only through bindings or GetValue.
     */
    using System.Windows;
using System.Windows.Controls;

namespace CALMENO.Controls
{
    /// <summary>
    /// Ph1100MinuteSet.xaml 的交互逻辑
    /// </summary>
    public partial class Ph1100MinuteSet : UserControl
    {
        /// <summary>
        /// The default is 0, and the callback sees the new value as a boxed int.
        /// </summary>
        public static readonly DependencyProperty TimeProperty =
         DependencyProperty.Register("Time", typeof(int), typeof(Ph1100MinuteSet), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, new PropertyChangedCallback(OnTimeChanged)));
        public Ph1100MinuteSet()
        {
            InitializeComponent();
        }
        public int Time { private get => (int)GetValue(TimeProperty); set => SetValue(TimeProperty, value); }

        private static void OnTimeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is Ph1100MinuteSet ctl)
            {
                if (e.NewValue is int val)
                {
                    ctl.Time = val;
                }
            }
        }

    }
}
