/*
 * Handle on a Cdy10414M turns its polled state codes into display texts. It also sets the load and
 * PV current directions in DevicesStates.
 */
using CALMENO.Controls.Mods;
using Domin.Entities;
using Tests.TestSupport;
using Xunit;

namespace Tests.Models
{
    public class Cdy10414MTests
    {
        public Cdy10414MTests() => TestContainer.Ensure();

        [Fact]
        public void HandleGivesChargerTextsAndStates()
        {
            // ByPass with the charger absorbing; a charger error bit and the warning bit.
            var d = new Cdy10414M { WorkState = 4, ChargingState = 1, MpptState = 1, PVRelay = 1, ChgErrorMessage = 2, ChgWarningMessage = 1, ChargerPower = 50 };
            d.Handle();
            // The expected charging text "Absorb charge " ends in a space, so it must match
            // exactly, trailing space included.
            Assert.Equal(("ByPass", "Absorb charge ", "MPPT", "Connect", "Over current", "Fan Error"),
                (d.WorkStateStr, d.ChargingStateStr, d.MpptStateStr, d.PVRelayStr, d.ChgErrorMessageStr, d.ChgWarningMessageStr));
            // With ChargerPower at 50, PvCur is Discharge while LoadCur is Charge.
            Assert.Equal((CurState.Charge, CurState.Discharge), (d.DevicesStates.LoadCur, d.DevicesStates.PvCur));
        }
    }
}
