/*
 * Each test opens a Ph1800InverterVm on a fixed port name and edits AddressValue entries as text.
 * It then executes ConfirmCommand and inspects either what arrived on the SendCommandToStorage
 * event or the Err text.
 */
using System.Collections.Generic;
using Domin.Abstract;
using Domin.Entities;
using Domin.Mods;
using GeneralView.ViewModels;
using Infrastructure;
using Infrastructure.Concrete;
using Prism.Events;
using Prism.Ioc;
using Tests.TestSupport;
using Xunit;

namespace Tests.GeneralView
{
    /// <summary>
    /// The 18-series setting dialogs (CommonWriteVm) turn the edited AddressValue entries into writes
    /// for the port's storage queue.
    /// </summary>
    public class CommonWriteVmTests
    {
        /// <summary>
        /// The subscription filters on this name, so publications from other tests on the shared
        /// aggregator are ignored.
        /// </summary>
        private const string Port = "COM-CommonWriteVm";
        private readonly List<KeyValuePair<string, List<WriteData>>> _sent = new List<KeyValuePair<string, List<WriteData>>>();

        public CommonWriteVmTests()
        {
            TestContainer.Ensure().Resolve<IEventAggregator>().GetEvent<SendCommandToStorage>()
                .Subscribe(p => { if (p.Key == Port) _sent.Add(p); });
        }

        /// <summary>
        /// Builds the dialog for any device model, with the given register addresses as the
        /// editable set.
        /// </summary>
        private static Ph1800InverterVm Open(DeviceModelBase device, int[] affectAddress) =>
            new Ph1800InverterVm(new Courier(Port), device, affectAddress);

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void ConfirmSendsOnlyTheChangedRegisterScaledToThePort(bool single)
        {
            // The other registers keep the text the VM loaded from the device, so only the edited
            // 20113 should differ.
            var vm = Open(new Ph1800M { DeviceId = 3, InverterMaxDischargerCurrent = 10, InverterOutputVoltageSet = 230 }, Ph1800M.AffectAddress);
            vm.AddressValue[20113] = "12.5"; // as a TextBox writes it back; coefficient 0.1

            // true asks for a single-register write with Value; false asks for a multiple-register
            // write that carries Values.
            vm.ConfirmCommand.Execute(single);

            var write = Assert.Single(Assert.Single(_sent).Value); // the unchanged registers are not sent
            Assert.Equal(((byte)3, (ushort)20113), (write.DeviceId, write.Address));
            // 12.5 divided by the 0.1 coefficient gives the raw value 125.
            if (single)
                Assert.Equal(((ushort)125, (ushort[])null), (write.Value, write.Values));
            else
                Assert.Equal(new ushort[] { 125 }, write.Values);
        }

        [Fact]
        public void ANonNumberOrAnOutOfRangeValueIsReportedAndNothingIsSent()
        {
            var vm = Open(new Ph1800M { DeviceId = 3 }, Ph1800M.AffectAddress);
            // A valid entry sits next to an invalid one, and the whole confirm is refused, not
            // only the bad field.
            vm.AddressValue[20102] = "230";
            vm.AddressValue[20113] = "abc";
            vm.ConfirmCommand.Execute(true);
            Assert.Contains("Please input a number", vm.Err);

            // No 18-series register carries a range; Ph5000M's Reconnect Time does.
            vm = Open(new Ph5000M { DeviceId = 1, ReconnectTime = 60 }, new[] { 20183 });
            vm.AddressValue[20183] = "5000";
            vm.ConfirmCommand.Execute(true);
            Assert.Contains("not in the range", vm.Err);

            // Neither failed confirm published anything for this port.
            Assert.Empty(_sent);
        }
    }
}
