/*
 * Handle on a Ph5000M formats the hardware and software versions and turns the error and warning
 * registers into text. It is run again on the same object after two fields change.
 */
using Domin.Entities;
using Tests.TestSupport;
using Xunit;

namespace Tests.Models
{
    public class Ph5000MTests
    {
        public Ph5000MTests() => TestContainer.Ensure();

        [Fact]
        public void HandleShowsTheVersionsErrorsAndWarnings()
        {
            var d = new Ph5000M { Hardwareversion = 12, Softwareversion = 0x1234, Errormessage1 = 0x0800, Errormessage2 = 0, WarningMessage1 = 0x0102 };
            d.Handle();
            // 0x1234 is shown through its hex digits as "12 3.4", and the warning as eight hex
            // digits.
            Assert.Equal(("V 1.2", "12 3.4", "GRID CT FAULT", "00000102"), (d.HardwareversionStr, d.SoftwareversionStr, d.Error, d.Warning));

            // A single-digit hardware version and cleared warnings.
            d.Hardwareversion = 5;
            d.WarningMessage1 = 0;
            d.Handle();
            // 5 is shown as "V 0.5", and a zero warning gives an empty string.
            Assert.Equal(("V 0.5", ""), (d.HardwareversionStr, d.Warning));
        }
    }
}
