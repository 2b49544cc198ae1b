/*
 * The theory cases pin both ends of a 200–270 range against each ContainState, and two linear
 * mappings are each checked at three points.
 */
using System.Linq;
using GeneralView.Charts;
using Xunit;

namespace Tests.GeneralView
{
    /// <summary>
    /// The range check and coordinates the Ph1000 charts draw with (ChartHelper's non-WPF members).
    /// </summary>
    public class ChartsTests
    {
        private readonly ChartHelper _helper = ChartHelper.Instance;

        [Theory]
        [InlineData(ContainState.Both, 200, true)]
        [InlineData(ContainState.Both, 270, true)]
        [InlineData(ContainState.Both, 199.9, false)]
        [InlineData(ContainState.Left, 200, true)]
        [InlineData(ContainState.Left, 270, false)]
        [InlineData(ContainState.Right, 200, false)]
        [InlineData(ContainState.Right, 270, true)]
        [InlineData(ContainState.None, 270, false)]
        public void CheckNumericalRangeHoldsTheEndsItsContainStateNames(ContainState state, double value, bool inside)
        {
            // Both includes both ends, Left only 200, Right only 270, and None neither; 199.9 lies
            // outside in every case.
            Assert.Equal(inside, _helper.CheckNumericalRange(value, new NumericalRange(200, 270, state)));
        }

        [Fact]
        public void ConvertVoltageToXSpreads200To270VoltsFromTheAxisAt40To250()
        {
            // 70 V map onto 210 units, 3 per volt, so 230 V gives 40 + 30·3 = 130.
            Assert.Equal(new[] { 40d, 130d, 250d }, new[] { 200d, 230d, 270d }.Select(_helper.ConvertVoltageToX));
        }

        [Fact]
        public void ConvertToYPutsOneOnChart4sTopEndAndMinusOneOnItsBottomEnd()
        {
            // y = 150 − 80·value, so 1 gives 70, 0 gives 150 and −1 gives 230; larger values sit
            // higher because screen y grows downward.
            Assert.Equal(new[] { 70d, 150d, 230d }, new[] { 1d, 0d, -1d }.Select(_helper.ConvertToY));
        }
    }
}
