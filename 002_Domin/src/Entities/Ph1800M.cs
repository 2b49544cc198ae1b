using Domin.Abstract;
using Domin.Mods;

namespace Domin.Entities
{
    /// <summary>
    /// 18-series inverter with solar charger. It reads the whole shared map: charger 10001-10008
    /// and 15201-15221, battery settings 10103-10111, inverter 20001-20016, 20101-20143 and
    /// 25201-25275.
    /// </summary>
    public class Ph1800M : Ph18ChargerModelBase
    {
        public Ph1800M()
        {
        }

        /// <summary>
        /// Register addresses the charger and inverter dialogs may write. Ep180010414 and
        /// Cdy10414 devices use the same list; each address matches a Modbus attribute of the
        /// shared map. The inverter block starts at 20000 and the charger block at 10000.
        /// </summary>
        public static readonly int[] AffectAddress = new int[] { 20002, 20003, 20009, 20010, 20011, 20012, 20013, 20014, 20015, 20016, 20101, 20102, 20103, 20104, 20108, 20109, 20111, 20112, 20113, 20118, 20119, 20125, 20127, 20128, 20132, 20142, 20143, 10002, 10003, 10006, 10007, 10008, 10103, 10104, 10105, 10107, 10108, 10110, 10111 };

        public override string ToString()
        {
            return DeviceType.Ph1800.ToString();
        }
    }
}
