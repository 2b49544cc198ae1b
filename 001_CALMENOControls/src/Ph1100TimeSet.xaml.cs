    /*
     * Splits a short that packs a time as the four-digit number HHMM into Hours and Minutes
     * properties that the XAML can bind. When Time changes, it is padded to four digits and its
     * halves are copied into Hours and Minutes. When either half changes, Time is rebuilt from
     * that half and the other two digits of the current Time. The round trip stops because the
     * rebuilt value equals the current Time, and a dependency property raises no change when the
     * value is equal.
     */
    using System.Windows;
using System.Windows.Controls;

namespace CALMENO.Controls
{
    /// <summary>
    /// Ph1100TimeSet.xaml 的交互逻辑
    /// </summary>
    public partial class Ph1100TimeSet : UserControl
    {
        public static readonly DependencyProperty TimeProperty =
            DependencyProperty.Register("Time", typeof(short), typeof(Ph1100TimeSet), new FrameworkPropertyMetadata(default(short), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, new PropertyChangedCallback(OnTimeChanged)));
        public Ph1100TimeSet()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Only the setter is public; bindings still read the value through the dependency
        /// property.
        /// </summary>
        public short Time { private get => (short)GetValue(TimeProperty); set => SetValue(TimeProperty, value); }

        private static void OnTimeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is Ph1100TimeSet ctl)
            {
                if (e.NewValue is short val)
                {
                    // For example, 745 is padded to "0745", which gives hour 7 and minute 45.
                    var str = val.ToString().PadLeft(4, '0');
                    if (int.TryParse(str.Substring(0, 2), out int hour) && int.TryParse(str.Substring(2, 2), out int minute))
                    {
                        ctl.Hours = hour;
                        ctl.Minutes = minute;
                    }
                }
            }
        }
     
        #region 子属性
        public static readonly DependencyProperty HoursProperty =
              DependencyProperty.Register("Hours", typeof(int), typeof(Ph1100TimeSet), new PropertyMetadata(0, new PropertyChangedCallback(OnHoursChanged)));
        public int Hours { get => (int)GetValue(HoursProperty); set => SetValue(HoursProperty, value); }

        private static void OnHoursChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is Ph1100TimeSet ctl)
            {
                if (e.NewValue is int val)
                {
                    var str = ctl.Time.ToString().PadLeft(4, '0');
                    // The current minute digits are kept: with Time 745 and Hours set to 21,
                    // "21"+"45" gives 2145. When the joined text exceeds the short range, such as
                    // 500 and 45 giving 50045, parsing fails and Time stays unchanged.
                    if (short.TryParse(val.ToString() + str.Substring(2, 2), out short v))
                    {
                        ctl.Time = v;
                    }
                }
            }
        }
        public static readonly DependencyProperty MinutesProperty =
              DependencyProperty.Register("Minutes", typeof(int), typeof(Ph1100TimeSet), new PropertyMetadata(0, new PropertyChangedCallback(OnMinutesChanged)));

        public int Minutes { get => (int)GetValue(MinutesProperty); set => SetValue(MinutesProperty, value); }

        private static void OnMinutesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {

            if (d is Ph1100TimeSet ctl)
            {
                if (e.NewValue is int val)
                {
                    var str = ctl.Time.ToString().PadLeft(4, '0');
                    // For example, Minutes 8 becomes "08", so Time 2145 becomes 2108.
                    var pad = val.ToString().PadLeft(2, '0');
                    if (short.TryParse(str.Substring(0, 2) + pad, out short v))
                    {
                        ctl.Time = v;
                    }
                }
            }
        }
        #endregion
    }
}
