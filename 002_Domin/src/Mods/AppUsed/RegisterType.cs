namespace Domin.Mods.AppUsed
{
    /// <summary>
    /// The part a firmware image is for; AdressBit keeps its number in Type.
    /// </summary>
    public enum RegisterType
    {
        INVDSP,
        DCDSP,
        ARM
    }
}
