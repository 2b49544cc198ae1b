/*
 * Maps each protocol to the device types that answer it: the EP and 18 series list four types
 * each, the four other protocols one type each, and any other protocol gets an empty array.
 */
using System.Collections.Generic;

namespace Domin.Mods.Enums
{
    /// <summary>
    /// The device types that answer to each protocol; the types of one protocol share its slave
    /// ids and scan block (PmEntities.DefaultParamses).
    /// </summary>
    public static class ProtocolToDeviceMapper
    {
        /// <summary>
        /// PortCommService calls Single on this result for protocols it has no probes for, so each
        /// such protocol must map to exactly one type.
        /// </summary>
        public static IEnumerable<DeviceType> GetDeviceTypesFromProtocol(ProtocolType protocol)
        {
            switch (protocol)
            {
                // PortCommService tells these four types apart with its own probe list, so the
                // order here is not the order they are tried in.
                case ProtocolType.EPSeries:
                    return new[] { DeviceType.Ep3300, DeviceType.Ep2000Pro, DeviceType.Ep3300Tlv, DeviceType.Pv2000PK };
                case ProtocolType.Ph18Series:
                    return new[] { DeviceType.Ph1800, DeviceType.Ep180010414, DeviceType.Cdy10414, DeviceType.Pv3500Pro };
                case ProtocolType.Ph1000:
                    return new[] { DeviceType.Ph1000 };
                case ProtocolType.Ph5000:
                    return new[] { DeviceType.Ph5000 };
                case ProtocolType.Pc1800:
                    return new[] { DeviceType.Pc1800 };
                case ProtocolType.Ph1100:
                    return new[] { DeviceType.Ph1100 };
                // An unknown protocol gets an empty array rather than null, so callers can
                // enumerate the result without a check.
                default:
                    return new DeviceType[0];
            }
        }
    }
}
