using System.Collections.Generic;
using System.Linq;
using Domin.Entities;
using GeneralView.ViewModels;
using Infrastructure;
using Infrastructure.Concrete;
using Prism.Events;
using Prism.Ioc;
using Services;
using Services.Abstract;
using Services.Concrete;
using Tests.TestSupport;
using Xunit;

namespace Tests.GeneralView
{
    /// <summary>
    /// The Ph1000 auto test window collects the steps the device reports while the shell publishes
    /// it (SentPh1000TestMod), and starts the test through the port's storage queue.
    /// </summary>
    public class WindowsPh1000AutoTestTests
    {
        private const string Port = "COM-Ph1000AutoTest";
        private readonly IEventAggregator _ea;
        private readonly List<WriteData> _sent = new List<WriteData>();

        public WindowsPh1000AutoTestTests()
        {
            var c = TestContainer.Ensure();
            c.RegisterSingleton<IExtractor, Extractor>();
            c.RegisterSingleton<ISpecificExport, SpecificExporter>();
            _ea = c.Resolve<IEventAggregator>();
            _ea.GetEvent<SendCommandToStorage>().Subscribe(p => { if (p.Key == Port) _sent.AddRange(p.Value); });
        }

        // Threshold 2537 and reading 2645 counts, 120 and 80 ms.
        private void Publish(int id, short step, short status) =>
            _ea.GetEvent<SentPh1000TestMod>().Publish(new Ph1000M
            {
                DeviceId = id, TestStep = step, TestStatus = status, EnableSpi = 1,
                VfDefaultValue = 2537, VfDefaultProtectTime = 120, TripValue = 2645, BreakTime = 80
            });

        [Fact]
        public void OneResultPerFinishedStepScaledByStepAndExportOnlyWithAllEight()
        {
            var vm = new Ph1000AutoTestViewModel(Port, 7);
            Publish(7, 1, 1); // running: no result yet
            Publish(8, 1, 2); // another device on the port
            Assert.Empty(vm.Results);
            for (short step = 1; step <= 8; step++)
            {
                Assert.False(vm.CanExpor);
                Publish(7, step, 2);
                Publish(7, step, 4); // the step is done: later polls add nothing
            }

            Assert.True(vm.CanExpor && vm.CanTest);
            Assert.Equal(8, vm.Results.Count);
            var volt = vm.Results[0];
            Assert.Equal(("Grid Over Volt1 Test", "253.7 V", "120 ms", "264.5 V", "80 ms", "Pass"),
                (volt.Name, volt.ThreValue, volt.ThreTime, volt.ReadingValue, volt.ReadingTime, volt.Result));
            var freq = vm.Results[2];
            Assert.Equal(("Grid Over Freq1 Test", "25.37 Hz", "26.45 Hz"), (freq.Name, freq.ThreValue, freq.ReadingValue));
        }

        [Fact]
        public void BeginTestClearsTheResultsAndStartsTheDevice()
        {
            var vm = new Ph1000AutoTestViewModel(Port, 9);
            Publish(9, 1, 2); // SPI enabled on the device: the check box follows and writes it back
            vm.BeginTestCommand.Execute(null);

            Assert.Empty(vm.Results);
            Assert.Equal(new[] { (9, 0x4EC3, 1), (9, 0x4EC2, 1) }, _sent.Select(w => ((int)w.DeviceId, (int)w.Address, (int)w.Value)));
        }
    }
}
