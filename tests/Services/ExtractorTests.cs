/*
 * Follows Extractor from a live model to write commands. SaveOriginalData copies only the writable
 * registers into a new object. FindDiffs compares two such copies over the listed addresses.
 * GenerateCommands turns each changed property into a WriteData scaled by its coefficient,
 * multi-register by default or single-register when the last flag is set.
 */
using System.Linq;
using Domin.Entities;
using Infrastructure.Concrete;
using Services.Concrete;
using Tests.TestSupport;
using Xunit;

namespace Tests.Services
{
    public class ExtractorTests
    {
        public ExtractorTests() => TestContainer.Ensure();

        [Fact]
        public void ChangedWritablePropertiesBecomeWriteCommands()
        {
            var extractor = new Extractor(new ModbusDataHandler());
            var live = new Ep2000ProM { MachineType = 7, GridVoltageType = 1, ShutdownVoltage = 44 };
            // Two separate copies are made so one can be edited while the other keeps the values
            // as read.
            var original = extractor.SaveOriginalData(Ep2000ProM.WritableAttrs, live);
            var setting = extractor.SaveOriginalData(Ep2000ProM.WritableAttrs, live);
            setting.ShutdownVoltage = 46.5;

            // Only the writable registers are kept; only the changed one is found.
            Assert.Equal((0, 1), (original.MachineType, original.GridVoltageType));
            var diffs = extractor.FindDiffs(original, setting, Ep2000ProM.WritableAttrs);
            Assert.Equal(new[] { "ShutdownVoltage" }, diffs.Select(p => p.Name));

            // 46.5 V at coefficient 0.1 is the register value 465.
            WriteData multi = extractor.GenerateCommands(diffs, setting, 10).Single();
            // The multi-register form leaves Value at 0 and carries the register words in Values.
            Assert.Equal((10, 31002, 0), ((int)multi.DeviceId, (int)multi.Address, (int)multi.Value));
            Assert.Equal(new ushort[] { 465 }, multi.Values);
            WriteData single = extractor.GenerateCommands(diffs, setting, 10, true).Single();
            // The single-register form puts 465 in Value and has no Values array.
            Assert.Equal((10, 31002, 465), ((int)single.DeviceId, (int)single.Address, (int)single.Value));
            Assert.Null(single.Values);
        }

        [Fact]
        public void AnUnreadValueDiffersFromASetOne()
        {
            var extractor = new Extractor(new ModbusDataHandler());
            var read = new Pc1800M();
            var setting = new Pc1800M { BatteryFloatVoltage = 13.8 };

            // An unset BatteryFloatVoltage counts as different from 13.8 when register 10103 is
            // compared.
            Assert.Equal("BatteryFloatVoltage", extractor.FindDiffs(read, setting, new[] { 10103 }).Single().Name);
            Assert.Equal("BatteryFloatVoltage", extractor.GetValueChangedInfos(read, setting, new[] { 10103 }).Single().Name);
        }
    }
}
