/*
 * Tests the generic DeviceSubViewModel through Ph1000Rank1Vm and Ph5000Rank1Vm. An edited register
 * text is scaled, turned into a WriteData for the device id, and published on SendCommandToStorage
 * keyed by port. Text that is not a number or is out of range is reported in Err instead, and then
 * nothing is published.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Domin.Entities;
using GeneralView.ViewModels;
using Infrastructure;
using Infrastructure.Concrete;
using Prism.Events;
using Prism.Ioc;
using Tests.TestSupport;
using Xunit;

namespace Tests.GeneralView
{
    public class DeviceSubViewModelTests
    {
        // Other tests publish on the same aggregator, so each test keeps to its own port name.
        private readonly ConcurrentQueue<KeyValuePair<string, List<WriteData>>> _published = new ConcurrentQueue<KeyValuePair<string, List<WriteData>>>();
        private readonly string _port = "COM-" + Guid.NewGuid().ToString("N");

        public DeviceSubViewModelTests()
        {
            // Every publication is queued whatever its port; Published filters by this instance's
            // name afterwards.
            TestContainer.Ensure().Resolve<IEventAggregator>().GetEvent<SendCommandToStorage>().Subscribe(_published.Enqueue);
        }

        private List<List<WriteData>> Published() => _published.Where(p => p.Key == _port).Select(p => p.Value).ToList();

        /// <summary>
        /// The dialogs pass the parameter as a boxed Boolean, which the command casts to bool?.
        /// </summary>
        private static void Confirm<T>(DeviceSubViewModel<T> vm, bool single) => ((ICommand)vm.ConfirmCommand).Execute(single);

        [Fact]
        public void ConfirmPublishesOnlyTheChangedRegistersScaledForThePort()
        {
            var device = new Ph1000M { BatteryLowVoltage = 44, BatteryAh = 100 };
            var vm = new Ph1000Rank1Vm(device, 5, 5, null, Ph1000M.AffectAddress, _port);
            // Register 10105 is the battery low voltage (see the error text below). 46.5 becomes
            // the raw 4650, a factor of 100.
            vm.AddressValue[10105] = "46.5";
            Confirm(vm, true);

            // A second dialog on the same device repeats the edit for the multiple-register path.
            vm = new Ph1000Rank1Vm(device, 5, 5, null, Ph1000M.AffectAddress, _port);
            vm.AddressValue[10105] = "46.5";
            Confirm(vm, false);

            var writes = Published();
            Assert.Equal(2, writes.Count);
            var single = Assert.Single(writes[0]);
            Assert.Equal(((byte)5, (ushort)10105, (ushort)4650), (single.DeviceId, single.Address, single.Value));
            Assert.Null(single.Values);
            var multiple = Assert.Single(writes[1]);
            // A multiple write leaves Value at 0 and carries the data in Values.
            Assert.Equal(((byte)5, (ushort)10105, (ushort)0), (multiple.DeviceId, multiple.Address, multiple.Value));
            Assert.Equal(new ushort[] { 4650 }, multiple.Values);
        }

        [Fact]
        public void ConfirmReportsBadInputAndPublishesNothing()
        {
            var vm = new Ph1000Rank1Vm(new Ph1000M { BatteryLowVoltage = 44 }, 5, 5, null, Ph1000M.AffectAddress, _port);
            vm.AddressValue[10105] = "4x";
            Confirm(vm, true);
            // Err begins with the register's display name, followed by the failure.
            Assert.Equal("Battery low voltage error:Please input a number", vm.Err);

            // Ph5000M's Reconnect Time is limited to 10-600 s.
            var ph5000 = new Ph5000Rank1Vm(new Ph5000M { ReconnectTime = 60 }, 1, 6, null, Ph5000M.AffectAddress, _port);
            // 700 exceeds the limit of 600, and the message names the value and both limits.
            ph5000.AddressValue[20183] = "700";
            Confirm(ph5000, true);
            Assert.StartsWith("Reconnect Time value(700) is not in the range(10~600)", ph5000.Err);

            Assert.Empty(Published());
        }
    }
}
