    /*
     * Offers year, month, day, hour, minute and second as six short dependency properties that the
     * control's XAML binds to. Each binds two-way by default, so values changed in the control are
     * written back to the source without the binding asking for Mode=TwoWay. There is no change
     * callback or range check, so 0, negative numbers and impossible dates such as day 40 are kept
     * exactly as supplied.
     */
    using System.Windows;
using System.Windows.Controls;

namespace CALMENO.Controls
{
    /// <summary>
    /// Ph1100DataTime.xaml 的交互逻辑
    /// </summary>
    public partial class Ph1100DataTime : UserControl
    {
        /// <summary>
        /// Each property holds default(short), that is 0, until a binding or a setter gives it a
        /// value.
        /// </summary>
        public static readonly DependencyProperty YearProperty =
           DependencyProperty.Register("Year", typeof(short), typeof(Ph1100DataTime), new FrameworkPropertyMetadata(default(short), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty MonthProperty =
           DependencyProperty.Register("Month", typeof(short), typeof(Ph1100DataTime), new FrameworkPropertyMetadata(default(short), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty DayProperty =
           DependencyProperty.Register("Day", typeof(short), typeof(Ph1100DataTime), new FrameworkPropertyMetadata(default(short), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty HourProperty =
           DependencyProperty.Register("Hour", typeof(short), typeof(Ph1100DataTime), new FrameworkPropertyMetadata(default(short), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty MinutesProperty =
           DependencyProperty.Register("Minutes", typeof(short), typeof(Ph1100DataTime), new FrameworkPropertyMetadata(default(short), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty SecondProperty =
           DependencyProperty.Register("Second", typeof(short), typeof(Ph1100DataTime), new FrameworkPropertyMetadata(default(short), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public Ph1100DataTime()
        {
            InitializeComponent();
        }
        /// <summary>
        /// The wrappers only call GetValue and SetValue. Bindings set the dependency properties
        /// directly, so checks placed in these setters would not run for XAML updates.
        /// </summary>
        public short Year { get => (short)GetValue(YearProperty); set => SetValue(YearProperty, value); }
        public short Month { get => (short)GetValue(MonthProperty); set => SetValue(MonthProperty, value); }
        public short Day { get => (short)GetValue(DayProperty); set => SetValue(DayProperty, value); }
        public short Hour { get => (short)GetValue(HourProperty); set => SetValue(HourProperty, value); }
        public short Minutes { get => (short)GetValue(MinutesProperty); set => SetValue(MinutesProperty, value); }
        public short Second { get => (short)GetValue(SecondProperty); set => SetValue(SecondProperty, value); }
    }
}
