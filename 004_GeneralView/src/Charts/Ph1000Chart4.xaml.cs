/*
 * Draws a line chart from four values bound to V1 through V4. Changing any one of them rebuilds
 * the shape of ChartPath from all four current values. Each value becomes a y coordinate through
 * ChartHelper, at fixed x positions, and the line ends with a fifth point at x 250. Errors while
 * drawing are written to the log instead of being thrown.
 */
using Infrastructure.Abstract;
using Prism.Ioc;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace GeneralView.Charts
{
    public partial class Ph1000Chart4 : UserControl
    {
        /// <summary>
        /// Resolved from the Prism container when the type is first used, so the container must be
        /// set up before any instance is created.
        /// </summary>
        public static readonly ILogger _logger = ContainerLocator.Current.Resolve<ILogger>();
        /// <summary>
        /// Supplies the value-to-y mapping used for each of the four points.
        /// </summary>
        private ChartHelper _helper = ChartHelper.Instance;

        public Ph1000Chart4()
        {
            InitializeComponent();
        }

        public double V1
        {
            get => (double)GetValue(V1Property);
            set => SetValue(V1Property, value);
        }
        public static readonly DependencyProperty V1Property =
            DependencyProperty.Register("V1", typeof(double), typeof(Ph1000Chart4), new PropertyMetadata(0.0, OnChanged));

        public double V2
        {
            get => (double)GetValue(V2Property);
            set => SetValue(V2Property, value);
        }
        public static readonly DependencyProperty V2Property =
            DependencyProperty.Register("V2", typeof(double), typeof(Ph1000Chart4), new PropertyMetadata(0.0, OnChanged));

        public double V3
        {
            get => (double)GetValue(V3Property);
            set => SetValue(V3Property, value);
        }
        public static readonly DependencyProperty V3Property =
            DependencyProperty.Register("V3", typeof(double), typeof(Ph1000Chart4), new PropertyMetadata(0.0, OnChanged));

        public double V4
        {
            get => (double)GetValue(V4Property);
            set => SetValue(V4Property, value);
        }
        public static readonly DependencyProperty V4Property =
            DependencyProperty.Register("V4", typeof(double), typeof(Ph1000Chart4), new PropertyMetadata(0.0, OnChanged));

        private static void OnChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Runs for whichever of V1–V4 changed; the path is drawn from all four.
            if (double.TryParse(e.NewValue?.ToString(), out double parsed))
            {
                if (d is Ph1000Chart4 uc)
                {
                    // A new value within 1e-7 of zero skips the redraw, so the previous line stays
                    // on screen. A change to 0 therefore never redraws, but another value changing
                    // later still reads the 0 and plots it.
                    if (Math.Abs(parsed) < 0.0000001)
                    {
                        return;
                    }
                    try
                    {
                        // The x positions are 50 apart, from 90 to 240.
                        double x1 = 90;
                        double y1 = uc._helper.ConvertToY(uc.V1);

                        double x2 = 140;
                        double y2 = uc._helper.ConvertToY(uc.V2);

                        double x3 = 190;
                        double y3 = uc._helper.ConvertToY(uc.V3);

                        double x4 = 240;
                        double y4 = uc._helper.ConvertToY(uc.V4);

                        double x5 = 250;
                        // The closing point goes up to 70 only when V4 is positive. For example,
                        // V4 = 5 gives 70, while V4 = 0 or V4 = -3 gives 230.
                        double y5 = uc.V4 > 0 ? 70 : 230;
                        // Invariant culture keeps '.' as the decimal mark. In a culture that uses
                        // a comma, 90.5 would print as "90,5", and the path syntax would read that
                        // as two separate numbers.
                        string p = $"M {x1.ToString(System.Globalization.CultureInfo.InvariantCulture)} {y1.ToString(System.Globalization.CultureInfo.InvariantCulture)} L {x2.ToString(System.Globalization.CultureInfo.InvariantCulture)} {y2.ToString(System.Globalization.CultureInfo.InvariantCulture)} L {x3.ToString(System.Globalization.CultureInfo.InvariantCulture)} {y3.ToString(System.Globalization.CultureInfo.InvariantCulture)} L {x4.ToString(System.Globalization.CultureInfo.InvariantCulture)} {y4.ToString(System.Globalization.CultureInfo.InvariantCulture)} L {x5.ToString(System.Globalization.CultureInfo.InvariantCulture)} {y5.ToString(System.Globalization.CultureInfo.InvariantCulture)}";

                        uc.ChartPath.Data = Geometry.Parse(p);
                    }
                    catch (Exception ex)
                    {
                        // Both the message and the stack trace are logged at Info level, and the
                        // old geometry is kept.
                        _logger.Info(ex.Message);
                        _logger.Info(ex.StackTrace);
                    }
                }
            }
        }
    }
}
