namespace CALMENO.Controls.Mods
{
    /// <summary>
    /// Direction of the energy flow drawn on a part's line. The controls switch on the first three
    /// names only; None is 0 because every dependency property starts with it.
    /// The names after them are the words the device models use for the same directions.
    /// </summary>
    public enum CurState
    {
        /// <summary>No flow, no sparks.</summary>
        None = 0,
        /// <summary>From the device into the part: battery charging, load supplied, power fed to the grid.</summary>
        Charge,
        /// <summary>From the part into the device: battery discharging, PV producing, power drawn from the grid.</summary>
        Discharge,

        Noactive = None,
        Stop = None,
        Empty = None,
        Idle = None,
        Active = Charge,
        Left = Charge,
        FlowAnimRight = Charge,
        OUT = Charge,
        Normal = Charge,
        Alarm = Discharge,
        No = Discharge,
        Right = Discharge,
        FlowAnim = Discharge,
        IN = Discharge,
        Forward = Discharge
    }
}
