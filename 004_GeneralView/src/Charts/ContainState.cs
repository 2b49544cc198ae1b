namespace GeneralView.Charts
{
    /// <summary>
    /// Which ends of a NumericalRange count as inside it.
    /// </summary>
    public enum ContainState
    {
        None,
        Left,
        Right,
        Both
    }
}
