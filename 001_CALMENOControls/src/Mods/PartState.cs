namespace CALMENO.Controls.Mods
{
    /// <summary>
    /// State of one part of a device diagram. The controls switch on the first four names only;
    /// Disconnected is 0 because every dependency property starts with it.
    /// The names after them are the words the device models use for the same states.
    /// </summary>
    public enum PartState
    {
        /// <summary>Shown greyed with the disable image.</summary>
        Disconnected = 0,
        /// <summary>Shown enabled.</summary>
        Connected,
        /// <summary>Shown enabled and blinking (fault or alarm).</summary>
        Warning,
        /// <summary>Not shown at all.</summary>
        Unsupported,

        Fail = Disconnected,
        Off = Disconnected,
        Stop = Disconnected,
        Empty = Disconnected,
        Idle = Disconnected,
        Dotted = Disconnected,
        Normal = Connected,
        Full = Connected,
        Solid = Connected,
        Activated = Warning,
        Abnormal = Warning,
        Working = Warning,
        Hide = Unsupported
    }
}
