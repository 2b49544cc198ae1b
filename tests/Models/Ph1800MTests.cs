using System;
using CALMENO.Controls.Mods;
using Domin.Entities;
using Tests.TestSupport;
using Xunit;

namespace Tests.Models
{
    public class Ph1800MTests
    {
        public Ph1800MTests() => TestContainer.Ensure();

        [Fact]
        public void HandleTurnsPolledValuesIntoTextAndPartStates()
        {
            // Grid-Tie selling to the grid, battery discharging, PV producing.
            var d = new Ph1800M
            {
                WorkState = 3, RatedPower = 5000, PGrid = 100, BattCurrent = -5, ChargerPower = 200, GridRelayState = 1,
                ErrorMessage1 = 1, ErrorMessage2 = 1, ChargerWorkstate = 2,
                AccumulatedPVPowerHigh = 12, AccumulatedPVPowerLow = 345, AccumulatedDay = 1, AccumulatedHour = 2, AccumulatedMinute = 3
            };
            d.Handle();
            Assert.Equal(("Grid-Tie", "Connect", "Fan is locked when inverter is off" + Environment.NewLine + "Inverter radiator over temperature"),
                (d.WorkStateStr, d.GridRelayStateStr, d.InverterErr));
            Assert.Equal(("Work Mode", "12345 KWH", "1.02:03:00"), (d.ChargerWorkstateStr, d.AccumulatedPVPower, d.AccumulatedTime));
            var s = d.DevicesStates;
            Assert.Equal((CurState.Charge, CurState.Charge, CurState.Discharge, CurState.Discharge), (s.LoadCur, s.AcCur, s.BattCur, s.PvCur));

            // Grid charging draws from the grid and charges the battery whatever the readings.
            d = new Ph1800M { WorkState = 6, PGrid = 100, BattCurrent = -5 };
            d.Handle();
            s = d.DevicesStates;
            Assert.Equal((CurState.Charge, CurState.Discharge, CurState.Charge, CurState.None), (s.LoadCur, s.AcCur, s.BattCur, s.PvCur));

            // Units rated 3000 with software above 20000 draw from the grid in Grid-Tie too.
            d = new Ph1800M { WorkState = 3, RatedPower = 3000, SoftwareVersion = 20001, PGrid = 100 };
            d.Handle();
            Assert.Equal(CurState.Discharge, d.DevicesStates.AcCur);

            // Stop: no load flow; the signs of PGrid and BattCurrent give the directions.
            d = new Ph1800M { WorkState = 5, PGrid = -100, BattCurrent = 5 };
            d.Handle();
            s = d.DevicesStates;
            Assert.Equal((CurState.None, CurState.Discharge, CurState.Charge), (s.LoadCur, s.AcCur, s.BattCur));
        }
    }
}
