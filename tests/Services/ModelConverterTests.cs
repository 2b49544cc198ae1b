/*
 * ModelConverter.Transport publishes a Ph1000M on the SentPh1000TestMod event only after the
 * AutoTest_Ph1000_Run trigger is set. Before that, the same call publishes nothing.
 */
using Domin.Entities;
using Domin.Mods;
using Infrastructure.Concrete;
using Prism.Events;
using Services;
using Services.Concrete;
using Tests.TestSupport;
using Xunit;

namespace Tests.Services
{
    public class ModelConverterTests
    {
        [Fact]
        public void TheAutoTestTriggerPublishesThePh1000()
        {
            TestContainer.Ensure();
            var ea = new EventAggregator();
            Ph1000M received = null;
            ea.GetEvent<SentPh1000TestMod>().Subscribe(m => received = m);
            var converter = new ModelConverter(ea, new ModbusDataHandler());
            var device = new Ph1000M();

            converter.Transport(device, "COM3");
            Assert.Null(received);
            converter.SetTriggersValue(ModelConvertTrigger.AutoTest_Ph1000_Run);
            converter.Transport(device, "COM3");
            // Same shows the published object is the very instance passed in.
            Assert.Same(device, received);
        }
    }
}
