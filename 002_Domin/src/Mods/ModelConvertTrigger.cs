namespace Domin.Mods
{
    /// <summary>
    /// None is 0, so a default-initialized trigger means no conversion.
    /// </summary>
    public enum ModelConvertTrigger
    {
        None,
        AutoTest_Ph1000_Run,
        Auto
    }
}
