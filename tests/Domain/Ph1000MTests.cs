/*
 * Tests Ph1000M.Handle, which turns raw polled register values into display text and part states,
 * with a dead band for PV voltage.
 */
using CALMENO.Controls.Mods;
using Domin.Entities;
using Tests.TestSupport;
using Xunit;

namespace Tests.Domain
{
    public class Ph1000MTests
    {
        public Ph1000MTests() => TestContainer.Ensure();

        [Fact]
        public void HandleTurnsPolledValuesIntoTextAndPartStates()
        {
            var d = new Ph1000M
            {
                SerialnumberHigh = 12, SerialnumberMiddle = 345, SerialnumberLow = 6, Hardwareversion = 10,
                TotalRechargeEnergyHigh = 1, TotalRechargeEnergyLow = 2, WorkStateI = 3, Errormessage1 = 0, Errormessage2 = 0,
                Pv1Voltage = 120, Pv2Voltage = 0, VgirdR = 50, BatteryVoltage = 48, LoadPower = 60
            };
            d.Handle();
            // The serial parts 12, 345 and 6 are each zero-padded to five digits. Version 10 reads
            // V1.0. The energy is (1·65536 + 2) / 10 = 6553.8. State 3 reads Grid-Tie, and no
            // error bits give an empty message.
            Assert.Equal(("000120034500006", "V1.0", "6553.8", "Grid-Tie", ""), (d.SerialNumber, d.HarderwareVersionStr, d.TotalRechargeEnergy, d.WorkState, d.ErrorMessage));
            var s = d.DevicesStates;
            // PV at 120 counts as connected and the grid at 50 as disconnected; the battery at 48
            // and the load at 60 count as connected.
            Assert.Equal((PartState.Connected, PartState.Disconnected, PartState.Connected, PartState.Connected), (s.PvState, s.AcState, s.BattState, s.LoadState));
        }

        [Fact]
        public void VoltagesInTheBandKeepThePreviousState()
        {
            // PV between 70 and 100 V on the very first poll finds the default state.
            var d = new Ph1000M { Pv1Voltage = 80, Pv2Voltage = 0 };
            d.Handle();
            Assert.Equal(PartState.Disconnected, d.DevicesStates.PvState);
            d.Pv1Voltage = 100;
            // 100 V reaches the upper threshold and switches PV to Connected.
            d.Handle();
            d.Pv1Voltage = 70;
            // 70 V does not disconnect, so disconnecting needs a voltage below 70.
            d.Handle();
            Assert.Equal(PartState.Connected, d.DevicesStates.PvState);
        }
    }
}
