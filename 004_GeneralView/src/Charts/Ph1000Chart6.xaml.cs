/*
 * Draws one fixed-shape path whose first corner moves with the value V1, with no range check and
 * no helper.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace GeneralView.Charts
{
    /// <summary>
    /// Ph1000Chart6.xaml 的交互逻辑
    /// </summary>
    public partial class Ph1000Chart6 : UserControl
    {
        public static readonly DependencyProperty V1Property =
        DependencyProperty.Register("V1", typeof(double), typeof(Ph1000Chart6), new PropertyMetadata(0.0, OnValueChanged));

        public Ph1000Chart6()
        {
            InitializeComponent();
        }

        public double V1
        {
            get { return (double)GetValue(V1Property); }
            set { SetValue(V1Property, value); }
        }
        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {

            Ph1000Chart6 UserControl = d as Ph1000Chart6;
            if (UserControl != null)
            {
                double value;
                if (double.TryParse(e.NewValue?.ToString(), out value))
                {
                    // The scale is four canvas units per 0.1 of value, starting from x 42 at 46.5.
                    // For example, 47.5 gives 42 + 10 * 4 = 82.
                    double x = 42 + ((value - 46.5) / 0.1) * 4;
                    // Culture-independent formatting keeps a dot decimal. The path runs along y
                    // 271 to x, climbs to (162, 51), stays level to 262, drops back to 271 and
                    // ends at 282.
                    UserControl.Curve.Data = Geometry.Parse("M42 271 L" + x.ToString(new NumberFormatInfo()) + " 271 L162 51 L262 51 L262 271 L282 271");
                }
            }
        }
    }
}
