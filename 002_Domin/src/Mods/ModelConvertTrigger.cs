namespace Domin.Mods
{
    /// <summary>
    /// NoTriger is 0, so a default-initialized trigger means no conversion.
    /// </summary>
    public enum ModelConvertTrigger
    {
        NoTriger,
        Ph1000Test
    }
}
