/*
 * ModCommonTest checks a model type's Modbus attributes. It returns false when two properties
 * share address 100 and names that address in its result text.
 */
using Infrastructure.Attributes;
using Services.Concrete;
using Xunit;

namespace Tests.Services
{
    public class ModTesterTests
    {
        private class TwoOnOneAddress
        {
            [Modbus(100)] public ushort First { get; set; }
            [Modbus(100)] public ushort Second { get; set; }
        }

        [Fact]
        public void ADuplicateAddressIsReported()
        {
            Assert.False(new ModTester().ModCommonTest(typeof(TwoOnOneAddress), out string result));
            Assert.Contains("100", result);
        }
    }
}
