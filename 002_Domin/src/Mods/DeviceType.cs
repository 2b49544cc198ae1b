namespace Domin.Mods
{
    /// <summary>
    /// No explicit values, so each member's number follows its position; None is 0, the
    /// default. Adding or reordering members shifts stored or compared values.
    /// </summary>
    public enum DeviceType
    {
        None,
        Ph1000,
        Ep3300,
        Ph5000,
        Pc1800,
        Ph1800,
        Ep180010414,
        Cdy10414,
        Ep2000Pro,
        Pv3500Pro,
        Ep3300Tlv,
        Pv2000PK,
        Ph1100,
    }
}
