namespace Domin.Mods
{
    /// <summary>
    /// No explicit values, so each member's number follows its position; Unidentified is 0, the
    /// default. Adding or reordering members shifts stored or compared values.
    /// </summary>
    public enum DeviceType
    {
        Unidentified,
        Ph1000,
        Ep3300,
        Ph5000,
        Pc1800,
        Ph1800,
        Ep1800,
        Sp1800,
        Ep2000Pro,
        Pv3500Pro,
        Ep3300TLV,
        PV2000PK,
        Ph1100,
    }
}
