namespace GeneralView.Charts
{
    /// <summary>
    /// A range of values from Min to Max; ContainState tells whether Min and Max themselves belong
    /// to it.
    /// </summary>
    public class NumericalRange
    {
        public NumericalRange(double min, double max, ContainState containState)
        {
            Min = min;
            Max = max;
            ContainState = containState;
        }

        public double Min { get; }
        public double Max { get; }
        public ContainState ContainState { get; }
    }
}
