using Domin.Abstract;

namespace Domin.Entities
{
    /// <summary>
    /// Model for one hybrid inverter and charger unit. Its registers, texts and part states are
    /// the 18-series map with the solar charger (Ph18ChargerModelBase), which Ph1800M reads too.
    /// </summary>
    public class Pv3500ProM : Ph18ChargerModelBase
    {
        public Pv3500ProM()
        {
        }

        /// <summary>
        /// Register addresses the settings screen may write. Each one matches a Modbus attribute on
        /// this class. The inverter block starts at 20000 and the charger block at 10000.
        /// </summary>
        public static readonly int[] WritableAttrs = new int[] { 20002, 20003, 20009, 20010, 20011, 20012, 20013, 20014, 20015, 20016, 20101, 20102, 20103, 20104, 20108, 20109, 20111, 20112, 20113, 20118, 20119, 20125, 20127, 20128, 20132, 20142, 20143, 10002, 10003, 10006, 10007, 10008, 10103, 10104, 10105, 10107, 10108, 10110, 10111 };
    }
}
