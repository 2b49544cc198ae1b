/*
 * Tests that GetDeviceIds splits on commas, semicolons and spaces, keeps each id in 1–254 once,
 * drops the rest, and throws when none remain.
 */
using System;
using Domin.Entities;
using Xunit;

namespace Tests.Domain
{
    public class CommParamsTests
    {
        [Fact]
        public void GetDeviceIdsTakesEachNumberFrom1To254Once()
        {
            Assert.Equal(new[] { 1, 3, 254 }, new CommParams { DeviceIds = "1, 3;3 0 255 254" }.GetDeviceIds());
        }

        [Fact]
        public void GetDeviceIdsThrowsWithoutAValidId()
        {
            Assert.Equal("Device id Error:No id. ", Assert.Throws<Exception>(() => new CommParams { DeviceIds = "x 0 300" }.GetDeviceIds()).Message);
        }
    }
}
