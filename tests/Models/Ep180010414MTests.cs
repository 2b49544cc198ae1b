/*
 * Handle on an Ep180010414M, a model with no charger part, gives the work-state text, relay text
 * and warning text. It sets the load, AC and battery current directions, while PvCur stays None.
 */
using CALMENO.Controls.Mods;
using Domin.Entities;
using Tests.TestSupport;
using Xunit;

namespace Tests.Models
{
    public class Ep180010414MTests
    {
        public Ep180010414MTests() => TestContainer.Ensure();

        [Fact]
        public void HandleWithoutChargerLeavesThePvPartAlone()
        {
            var d = new Ep180010414M { WorkState = 2, PGrid = -10, BattCurrent = -3, LoadRelayState = 0, WarningMessage1 = 8 };
            d.Handle();
            Assert.Equal(("OffGrid", "Disconnect", "Low battery"), (d.WorkStateStr, d.LoadRelayStateStr, d.InverterWarn));
            var s = d.DevicesStates;
            // The negative BattCurrent of -3 comes out as Discharge on the battery, and AC is
            // Discharge too.
            Assert.Equal((CurState.Charge, CurState.Discharge, CurState.Discharge, CurState.None), (s.LoadCur, s.AcCur, s.BattCur, s.PvCur));
        }
    }
}
