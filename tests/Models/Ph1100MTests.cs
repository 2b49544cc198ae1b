/*
 * Handle on a Ph1100M turns register parts into a serial number, a version, a battery type and
 * energy text, and sets the core state and SOC. Three cases cover a full reading, a faulted one
 * and a stopped one.
 */
using CALMENO.Controls.Mods;
using Domin.Entities;
using Tests.TestSupport;
using Xunit;

namespace Tests.Models
{
    public class Ph1100MTests
    {
        public Ph1100MTests() => TestContainer.Ensure();

        [Fact]
        public void HandleTurnsPolledValuesIntoTextAndPartStates()
        {
            var d = new Ph1100M
            {
                SerialnumberHigh = 1, SerialnumberMiddle = 2, SerialnumberLow = 3, Hardwareversion = 123, BatteryTypeI = 1,
                TotalSellEnergyHigh = 1, TotalSellEnergyLow = 2, Errormessage1 = 0, Errormessage2 = 0, InverterRunStop = 1, BatterySoc = 80
            };
            d.Handle();
            // Each serial part is padded to five digits: 1, 2 and 3 become "00001", "00002" and
            // "00003". The energy words give (1 × 65536 + 2) / 10 = 6553.8. TotalRechargeEnergy
            // stays null because its words were never set.
            Assert.Equal(("000010000200003", "V1.23", "Lithium battery", "6553.8", null, "", ""),
                (d.SerialNumber, d.HarderwareVersionStr, d.BatteryType, d.TotalSellEnergy, d.TotalRechargeEnergy, d.ErrorMessage, d.WarningMessage));
            Assert.Equal((PartState.Connected, (int?)80), (d.DevicesStates.CoreState, d.DevicesStates.Soc));

            // A missing serial part gives ""; a fault marks the core; a stopped inverter is off.
            d = new Ph1100M { SerialnumberHigh = 1, Errormessage1 = 1, InverterRunStop = 1 };
            // Middle and Low are unset here, which is why no serial number is built.
            d.Handle();
            Assert.Equal(("", "Mode Switching Fault"), (d.SerialNumber, d.ErrorMessage));
            Assert.Equal(PartState.Warning, d.DevicesStates.CoreState);
            d = new Ph1100M { InverterRunStop = 0, Errormessage1 = 0, Errormessage2 = 0 };
            d.Handle();
            // No fault bit is set, yet InverterRunStop 0 alone makes the core Disconnected.
            Assert.Equal(PartState.Disconnected, d.DevicesStates.CoreState);
        }
    }
}
