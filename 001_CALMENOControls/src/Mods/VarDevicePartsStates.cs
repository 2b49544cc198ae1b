namespace CALMENO.Controls.Mods
{
    /// <summary>
    /// The states of all diagram parts of one device. A device model builds a new instance on each
    /// poll and assigns it whole, so the diagrams' States properties see a new object.
    /// </summary>
    public class VarDevicePartsStates
    {
        public PartState AcState { get; set; }
        public CurState AcCur { get; set; }
        public PartState PvState { get; set; }
        public CurState PvCur { get; set; }
        public PartState LoadState { get; set; }
        public CurState LoadCur { get; set; }
        public PartState BattState { get; set; }
        public CurState BattCur { get; set; }
        public PartState CoreState { get; set; }
        public PartState GenState { get; set; }
        public CurState GenCur { get; set; }
        public PartState SmartLoadState { get; set; }
        public CurState SmartLoadCur { get; set; }
        public int? Soc { get; set; }
    }
}
