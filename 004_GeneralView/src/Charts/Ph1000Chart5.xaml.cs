/*
 * Draws three step-shaped curves and four gridlines from four voltages, V1 to V4, held as WPF
 * dependency properties. Every property change runs one shared callback that reads all four
 * current values, so the order in which they are set does not matter. When all four pass the range
 * check, ChartHelper turns them, plus the constant voltages 216 and 230, into x positions. The
 * callback then builds the paths as markup strings and moves the labels; otherwise it hides the
 * labels and clears all seven paths.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace GeneralView.Charts
{
    /// <summary>
    /// Ph1000Chart5.xaml 的交互逻辑
    /// </summary>
    public partial class Ph1000Chart5 : UserControl
    {
        /// <summary>
        /// These bounds are checked against each voltage before drawing. The voltages default to
        /// 0.0, so nothing is drawn until all four lie inside the range.
        /// </summary>
        private static readonly NumericalRange Range = new NumericalRange(200, 270, ContainState.Both); // 定义数值范围

       public static readonly DependencyProperty V1Property =
        DependencyProperty.Register("V1", typeof(double), typeof(Ph1000Chart5), new PropertyMetadata(0.0, OnValueChanged));
        public static readonly DependencyProperty V2Property =
    DependencyProperty.Register("V2", typeof(double), typeof(Ph1000Chart5), new PropertyMetadata(0.0, OnValueChanged));
        public static readonly DependencyProperty V3Property =
    DependencyProperty.Register("V3", typeof(double), typeof(Ph1000Chart5), new PropertyMetadata(0.0, OnValueChanged));
        public static readonly DependencyProperty V4Property =
    DependencyProperty.Register("V4", typeof(double), typeof(Ph1000Chart5), new PropertyMetadata(0.0, OnValueChanged));

        public Ph1000Chart5()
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
        /// <summary>
        /// This is the shared callback. e.NewValue only decides whether to redraw; the drawing uses
        /// the current values of all four properties, whichever one changed.
        /// </summary>
        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ChartHelper instance = ChartHelper.Instance;
            Ph1000Chart5 UserControl = d as Ph1000Chart5;
            if (UserControl != null)
            {
                double value;
                if (double.TryParse(e.NewValue?.ToString(), out value))
                {
                    // A single voltage out of range blanks the entire chart.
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
                        // These constant voltages, independent of V1 to V4, give the end points of
                        // curves B and C.
                        double x216 = instance.ConvertVoltageToX(216);
                        double x230 = instance.ConvertVoltageToX(230);

                        // A new NumberFormatInfo is culture-independent, so decimals keep a dot.
                        // This stops Geometry.Parse from reading a culture's comma decimal as a
                        // separator between numbers.
                        string x1String = x1.ToString(new NumberFormatInfo());
                        string x2String = x2.ToString(new NumberFormatInfo());
                        string x3String = x3.ToString(new NumberFormatInfo());
                        string x4String = x4.ToString(new NumberFormatInfo());
                        string x216String = x216.ToString(new NumberFormatInfo());
                        string x230String = x230.ToString(new NumberFormatInfo());

                        // All three curves start flat along y 260 from x 40 to V1's x; because y
                        // grows downward, 60 is the top. Curve A then rises to V2's x and runs
                        // level at the top through V3 and V4.
                        UserControl.CurveA.Data = Geometry.Parse("M 40 260 L " + x1String + " 260 L " + x2String + " 60 L " + x3String + " 60 L " + x4String + " 60");
                        // Curve B rises to the fixed 216 position, then runs level at the top to
                        // V2's x.
                        UserControl.CurveB.Data = Geometry.Parse("M 40 260 L " + x1String + " 260 L " + x216String + " 60 L " + x2String + " 60");
                        // Curve C rises straight to the fixed 230 position and ends there.
                        UserControl.CurveC.Data = Geometry.Parse("M 40 260 L " + x1String + " 260 L " + x230String + " 60");

                        // These are vertical gridlines at each voltage's x, from y 260 up to y 50.
                        UserControl.Gridline1.Data = Geometry.Parse("M " + x1String + " 260 L " + x1String + " 50");
                        UserControl.Gridline2.Data = Geometry.Parse("M " + x2String + " 260 L " + x2String + " 50");
                        UserControl.Gridline3.Data = Geometry.Parse("M " + x3String + " 260 L " + x3String + " 50");
                        UserControl.Gridline4.Data = Geometry.Parse("M " + x4String + " 260 L " + x4String + " 50");
                        // Labels at y 40 sit just above the top of the gridlines.
                        instance.MoveInCanvas(UserControl.Label1, new Point(x1, 40));
                        instance.MoveInCanvas(UserControl.Label2, new Point(x2, 40));
                        instance.MoveInCanvas(UserControl.Label3, new Point(x3, 40));
                        instance.MoveInCanvas(UserControl.Label4, new Point(x4, 40));
                    }
                    else
                    {
                        // Hidden keeps the labels' layout space. Nulling Data below removes every
                        // curve and gridline so no stale drawing remains.
                        UserControl.Label1.Visibility = Visibility.Hidden;
                        UserControl.Label2.Visibility = Visibility.Hidden;
                        UserControl.Label3.Visibility = Visibility.Hidden;
                        UserControl.Label4.Visibility = Visibility.Hidden;

                        UserControl.CurveA.Data = null;
                        UserControl.CurveB.Data = null;
                        UserControl.CurveC.Data = null;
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
