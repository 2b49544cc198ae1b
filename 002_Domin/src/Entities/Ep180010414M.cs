using Domin.Abstract;
using Domin.Mods;

namespace Domin.Entities
{
    /// <summary>
    /// 18-series inverter without the solar charger: it reads the inverter blocks 20001-20016,
    /// 20101-20143, 25201-25275 and the battery settings 10103-10111, but no charger status.
    /// </summary>
    public class Ep180010414M : Ph18SeriesModelBase
    {
        public Ep180010414M()
        {
        }

        public override string ToString()
        {
            return DeviceType.Ep180010414.ToString();
        }
    }
}
