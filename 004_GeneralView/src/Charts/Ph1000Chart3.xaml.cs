/*
 * Draws a line chart from four voltages, V1 to V4, and a start value, VStart, each held as a WPF
 * dependency property. A change to any of the five runs one shared callback that reads all five
 * current values, so they can be set in any order and the chart follows the latest set. When all
 * four voltages pass the range check, ChartHelper maps them to x positions and the callback
 * rebuilds the curve and four gridlines as path markup, then moves the labels. Otherwise it hides
 * the labels and clears every path.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace GeneralView.Charts
{
    /// <summary>
    /// Ph1000Chart3.xaml 的交互逻辑
    /// </summary>
    public partial class Ph1000Chart3 : UserControl
    {
        /// <summary>
        /// These bounds are shared by all instances and checked against each of V1 to V4, but never
        /// against VStart. The voltages default to 0.0, so the chart stays blank until all four are
        /// set inside the range.
        /// </summary>
        public static NumericalRange Range = new NumericalRange(200, 270, ContainState.Both);  // 定义数值范围
        public static readonly DependencyProperty V1Property =
    DependencyProperty.Register("V1", typeof(double), typeof(Ph1000Chart3), new PropertyMetadata(0.0, OnValueChanged));
        public static readonly DependencyProperty V2Property =
    DependencyProperty.Register("V2", typeof(double), typeof(Ph1000Chart3), new PropertyMetadata(0.0, OnValueChanged));
        public static readonly DependencyProperty V3Property =
    DependencyProperty.Register("V3", typeof(double), typeof(Ph1000Chart3), new PropertyMetadata(0.0, OnValueChanged));
        public static readonly DependencyProperty V4Property =
    DependencyProperty.Register("V4", typeof(double), typeof(Ph1000Chart3), new PropertyMetadata(0.0, OnValueChanged));

        /// <summary>
        /// VStart only sets the height of the curve's first point and is never range-checked.
        /// </summary>
        public static readonly DependencyProperty VStartProperty =
    DependencyProperty.Register("VStart", typeof(double), typeof(Ph1000Chart3), new PropertyMetadata(0.0, OnValueChanged)); // 增加VStartProperty
        public Ph1000Chart3()
        {
            InitializeComponent();
        }

        public double V1
        {
            get { return (double)GetValue(V1Property); }
            set { SetValue(V1Property, value); }
        }
        public double V2
        {
            get { return (double)GetValue(V2Property); }
            set { SetValue(V2Property, value); }
        }
        public double V3
        {
            get { return (double)GetValue(V3Property); }
            set { SetValue(V3Property, value); }
        }
        public double V4
        {
            get { return (double)GetValue(V4Property); }
            set { SetValue(V4Property, value); }
        }
        public double VStart // 增加VStart属性
        {
            get { return (double)GetValue(VStartProperty); }
            set { SetValue(VStartProperty, value); }
        }
        /// <summary>
        /// This is the change callback for all five properties. e.NewValue only decides whether to
        /// redraw; the drawing always uses the current values of every property, whichever one
        /// changed.
        /// </summary>
        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ChartHelper instance = ChartHelper.Instance;
            Ph1000Chart3 UserControl = d as Ph1000Chart3;
            if (UserControl != null)
            {
                double value;
                if (double.TryParse(e.NewValue?.ToString(), out value))
                {
                    // All four voltages must pass together, so one value out of range hides the
                    // whole chart, not just its own marker.
                    if (instance.CheckNumericalRange(UserControl.V1, Range) &&
                        instance.CheckNumericalRange(UserControl.V2, Range) &&
                        instance.CheckNumericalRange(UserControl.V3, Range) &&
                        instance.CheckNumericalRange(UserControl.V4, Range))
                    {
                        UserControl.Label1.Visibility = Visibility.Visible;
                        UserControl.Label2.Visibility = Visibility.Visible;
                        UserControl.Label3.Visibility = Visibility.Visible;
                        UserControl.Label4.Visibility = Visibility.Visible;

                        double x1 = instance.ConvertVoltageToX(UserControl.V1);
                        double x2 = instance.ConvertVoltageToX(UserControl.V2);
                        double x3 = instance.ConvertVoltageToX(UserControl.V3);
                        double x4 = instance.ConvertVoltageToX(UserControl.V4);
                        // This is the canvas y of the curve's start. For example, VStart 0 gives
                        // 150 and VStart 10 gives 150 + 25 = 175, which is lower on screen because
                        // WPF y grows downward.
                        double yStart = 150 + 2.5 * UserControl.VStart;

                        // A new NumberFormatInfo formats without regard to culture, so decimals
                        // use a dot. In path markup a comma separates numbers, so a culture's
                        // comma decimal would break Geometry.Parse.
                        string x1String = x1.ToString(new NumberFormatInfo());
                        string x2String = x2.ToString(new NumberFormatInfo());
                        string x3String = x3.ToString(new NumberFormatInfo());
                        string x4String = x4.ToString(new NumberFormatInfo());

                        // The curve starts at x 40 and passes through each voltage's x at the
                        // fixed heights 75, 150, 150 and 225.
                        UserControl.Curve.Data = Geometry.Parse("M 40 " + yStart.ToString(new NumberFormatInfo()) + " L " + x1String + " 75 L " + x2String + " 150 L " + x3String + " 150 L " + x4String + " 225");
                        // Each gridline is a vertical line at a voltage's x, from y 260 up to y
                        // 50.
                        UserControl.Gridline1.Data = Geometry.Parse("M " + x1String + " 260 L " + x1String + " 50");
                        UserControl.Gridline2.Data = Geometry.Parse("M " + x2String + " 260 L " + x2String + " 50");
                        UserControl.Gridline3.Data = Geometry.Parse("M " + x3String + " 260 L " + x3String + " 50");
                        UserControl.Gridline4.Data = Geometry.Parse("M " + x4String + " 260 L " + x4String + " 50");
                        // Labels sit at y 40, just above the top of the gridlines.
                        instance.MoveInCanvas(UserControl.Label1, new Point(x1, 40));
                        instance.MoveInCanvas(UserControl.Label2, new Point(x2, 40));
                        instance.MoveInCanvas(UserControl.Label3, new Point(x3, 40));
                        instance.MoveInCanvas(UserControl.Label4, new Point(x4, 40));
                    }
                    else
                    {
                        // Hidden keeps the labels' layout space while making them invisible.
                        UserControl.Label1.Visibility = Visibility.Hidden;
                        UserControl.Label2.Visibility = Visibility.Hidden;
                        UserControl.Label3.Visibility = Visibility.Hidden;
                        UserControl.Label4.Visibility = Visibility.Hidden;

                        // Null Data removes the drawn paths so no stale chart from earlier values
                        // stays on screen.
                        UserControl.Curve.Data = null;
                        UserControl.Gridline1.Data = null;
                        UserControl.Gridline2.Data = null;
                        UserControl.Gridline3.Data = null;
                        UserControl.Gridline4.Data = null;
                    }
                }
            }
        }
    }
}
