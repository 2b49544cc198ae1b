using System.Windows;
using System.Windows.Controls;

namespace GeneralView.Charts
{
    /// <summary>
    /// Coordinate rules shared by the Ph1000 charts. The charts draw on a canvas of about 300 x 280
    /// whose left axis lies at x 40: the voltage range 200-270 V spans x 40 to 250, and a value from
    /// -1 to 1 spans y 230 up to 70 around the middle line at 150.
    /// </summary>
    public class ChartHelper
    {
        public static ChartHelper Instance { get; } = new ChartHelper();

        private ChartHelper()
        {
        }

        /// <summary>
        /// True when the value lies between range.Min and range.Max; an end counts only where the
        /// range's ContainState includes it.
        /// </summary>
        public bool CheckNumericalRange(double value, NumericalRange range)
        {
            switch (range.ContainState)
            {
                case ContainState.Both:
                    return value >= range.Min && value <= range.Max;
                case ContainState.Left:
                    return value >= range.Min && value < range.Max;
                case ContainState.Right:
                    return value > range.Min && value <= range.Max;
                default:
                    return value > range.Min && value < range.Max;
            }
        }

        /// <summary>
        /// 3 units a volt from 200 V at x 40: 230 V gives 130, 270 V gives 250.
        /// </summary>
        public double ConvertVoltageToX(double voltage)
        {
            return 40 + (voltage - 200) * 3;
        }

        /// <summary>
        /// 80 units a whole from 150, upwards for positive values: 1 gives 70, -0.5 gives 190.
        /// </summary>
        public double ConvertToY(double value)
        {
            return 150 - value * 80;
        }

        /// <summary>
        /// Places the element's top left corner at the point of its parent Canvas.
        /// </summary>
        public void MoveInCanvas(UIElement element, Point point)
        {
            Canvas.SetLeft(element, point.X);
            Canvas.SetTop(element, point.Y);
        }
    }
}
