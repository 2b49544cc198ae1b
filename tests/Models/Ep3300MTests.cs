/*
 * Runs Handle on three Ep3300M readings. It checks the texts, fault and alarm strings, and the
 * part and current states Handle derives, plus the change notice it raises. Each case starts from
 * a new object, so no state carries over between them.
 */
using System.Collections.Generic;
using CALMENO.Controls.Mods;
using Domin.Entities;
using Tests.TestSupport;
using Xunit;

namespace Tests.Models
{
    public class Ep3300MTests
    {
        public Ep3300MTests() => TestContainer.Ensure();

        [Fact]
        public void HandleTurnsPolledValuesIntoTextAndPartStates()
        {
            // LINE with grid charging and a load; the view is told to refresh once.
            var d = new Ep3300M { WorkState = 2, GridState = 1, LoadPower = 500, GridChargeFlag = 1, SoftwareVersion = 12345, BuzzerState = 1 };
            var raised = new List<string>();
            // Every raised property name is recorded so that the refresh notice can be found among
            // them.
            d.PropertyChanged += (s, e) => raised.Add(e.PropertyName);
            d.Handle();
            // Empty SystemFault and SystemAlarm strings mean no fault or alarm bits are set.
            Assert.Equal(("LINE", "Silence", "Normal", "166-00123-45", "", ""), (d.WorkStateStr, d.BuzzerStateStr, d.GridStateStr, d.SoftwareVersionStr, d.SystemFault, d.SystemAlarm));
            var s = d.DevicesStates;
            Assert.Equal((PartState.Connected, CurState.Discharge, PartState.Connected, CurState.Charge, PartState.Connected, CurState.Charge, PartState.Connected),
                (s.AcState, s.AcCur, s.LoadState, s.LoadCur, s.BattState, s.BattCur, s.CoreState));
            // An empty property name is the INotifyPropertyChanged signal that all properties
            // changed, so one event refreshes every binding.
            Assert.Contains("", raised);

            // STOP with an abnormal grid and a low battery fault, no load.
            d = new Ep3300M { WorkState = 3, GridState = 2, SystemFaultID = 4, SoftwareVersion = 123 };
            d.Handle();
            // A three-digit version is shown as it is, unlike the five-digit one above.
            Assert.Equal(("STOP", "Battery voltage is too Low", "123"), (d.WorkStateStr, d.SystemFault, d.SoftwareVersionStr));
            s = d.DevicesStates;
            // With no load, the load part is Disconnected. The AC part, the battery and the core
            // are in Warning, and the battery discharges.
            Assert.Equal((PartState.Warning, CurState.None, PartState.Disconnected, CurState.None, PartState.Warning, CurState.Discharge, PartState.Warning),
                (s.AcState, s.AcCur, s.LoadState, s.LoadCur, s.BattState, s.BattCur, s.CoreState));

            // An overload alarm (bit 4) marks the load only above 100 %.
            d = new Ep3300M { GridState = 0, SystemAlarmID = 16, LoadPower = 100, LoadPercent = 120 };
            // GridState 0 leaves the AC part Disconnected, the battery stays Connected, and the
            // core is in Warning along with the load.
            d.Handle();
            Assert.Equal("Over load", d.SystemAlarm);
            Assert.Equal((PartState.Disconnected, PartState.Warning, PartState.Connected, PartState.Warning),
                (d.DevicesStates.AcState, d.DevicesStates.LoadState, d.DevicesStates.BattState, d.DevicesStates.CoreState));
        }
    }
}
