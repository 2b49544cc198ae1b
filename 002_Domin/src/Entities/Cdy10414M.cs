/*
 * Declares an inverter model that adds charger and equalization registers to its base class. The
 * Modbus attribute ties each property to an address and a scale, and NotMapped keeps each one out
 * of the stored row.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Domin.Abstract;
using Domin.Mods;
using Infrastructure.Attributes;

namespace Domin.Entities
{
    /// <summary>
    /// 18-series inverter with solar charger and charger equalization. Besides the shared map it
    /// reads the charger settings 10101 and 10118-10124, named and scaled as in Pc1800M, whose
    /// charger registers agree with this map.
    /// </summary>
    public class Cdy10414M : Ph18ChargerModelBase
    {
        public Cdy10414M()
        {
        }

        public override string ToString()
        {
            // The text of this device is the name of the DeviceType.Cdy10414 member, where Ph1100M
            // returns a fixed literal.
            return DeviceType.Cdy10414.ToString();
        }

        [Modbus(10101, 1d, true)]
        [Display(Name = "Charger work enable")]
        [NotMapped]
        public short? ChargerWorkEnable { get; set; }

        [Modbus(10118, 1d, true)]
        [Display(Name = "Battery equalization enable")]
        [NotMapped]
        public short? BatteryEqualizationEnable { get; set; }

        /// <summary>
        /// A raw 565 scales by 0.1 to 56.5 V, and the current at 10120 uses the same ratio. Only
        /// these two entries pass no third attribute argument, so they take its default.
        /// </summary>
        [Modbus(10119, 0.1)]
        [Display(Name = "Battery equalization voltage")]
        [DisplayFormat(DataFormatString = "0V")]
        [NotMapped]
        public double? BatteryEqualizationVoltage { get; set; }

        [Modbus(10120, 0.1)]
        [Display(Name = "The max current of battery equalization")]
        [DisplayFormat(DataFormatString = "0A")]
        [NotMapped]
        public double? TheMaxCurrentOfBatteryEqualization { get; set; }

        /// <summary>
        /// The equalization times and the interval are read at ratio 1 into shorts, so the raw word
        /// is the count of minutes or days.
        /// </summary>
        [Modbus(10121, 1d, true)]
        [Display(Name = "Battery equalized time")]
        [DisplayFormat(DataFormatString = "0min")]
        [NotMapped]
        public short? BatteryEqualizedTime { get; set; }

        [Modbus(10122, 1d, true)]
        [Display(Name = "Battery equalized timeout")]
        [DisplayFormat(DataFormatString = "0min")]
        [NotMapped]
        public short? BatteryEqualizedTimeout { get; set; }

        [Modbus(10123, 1d, true)]
        [Display(Name = "Equalization interval")]
        [DisplayFormat(DataFormatString = "0day")]
        [NotMapped]
        public short? EqualizationInterval { get; set; }

        [Modbus(10124, 1d, true)]
        [Display(Name = "Equalization actived immediately")]
        [NotMapped]
        public short? EqualizationActivedImmediately { get; set; }
    }
}
