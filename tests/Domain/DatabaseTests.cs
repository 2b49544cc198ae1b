/*
 * Tests against a freshly reset database. They cover the seed data a new database receives and a
 * create, read, update and delete round trip through the repositories, using a separate UnitOfWork
 * for each step. The Database collection keeps these tests from running in parallel with other
 * classes that share the database.
 */
using System;
using System.Linq;
using Domin.Concrete;
using Domin.Entities;
using Domin.Mods;
using Tests.TestSupport;
using Xunit;

namespace Tests.Domain
{
    [Collection("Database")]
    public class DatabaseTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test starts from a freshly reset
        /// database.
        /// </summary>
        public DatabaseTests()
        {
            TestContainer.Ensure();
            TestDatabase.Fresh();
        }

        [DatabaseFact]
        public void NewDatabaseIsCreatedAndSeeded()
        {
            using var uw = new UnitOfWork();
            Assert.Equal(new[] { "User", "PowerUser", "Admin" }, uw.UserRepository.Retrieve(null, q => q.OrderBy(u => u.Id)).Select(u => u.UserName));
            // Address bits are compared as Type/Bit/Name strings, in the order the unit returns
            // them.
            Assert.Equal(new[] { "0/16/INV DSP", "1/16/DC DSP", "2/8/ARM" }, uw.GetAllAdressBits().Select(b => $"{b.Type}/{b.Bit}/{b.Name}"));
            Assert.Equal("pack://application:,,,/Themes/Style.xaml", uw.UsedResourceRepository.Retrieve(1).Uri);
            Assert.Equal("pack://application:,,,/Themes/Colors/Colors_Neutral.xaml", uw.UsedResourceRepository.Retrieve(2).Uri);
            // Every device type but None has its read blocks.
            Assert.Equal(Enum.GetValues<DeviceType>().Skip(1), uw.GetDataInfoRepository.Retrieve().Select(i => i.DeviceType).Distinct().OrderBy(t => t));
            Assert.Contains(uw.GetDataInfoRepository.Retrieve(), i => i.DeviceType == DeviceType.Cdy10414 && i.StartAddress == 20220 && i.FeildLength == 6);
            var ph18 = uw.CommParamsRepository.Retrieve(p => p.ProtocolType == ProtocolType.Ph18Series).Single();
            Assert.Equal(("4", 19200, 20000, 7), (ph18.DeviceIds, ph18.PortBaudrate, ph18.ScanStartAddress, ph18.ScanFieldCnt));
            // The database holds one stored parameter set for each entry of
            // PmEntities.DefaultParamses.
            Assert.Equal(PmEntities.DefaultParamses.Length, uw.CommParamsRepository.Retrieve().Count());
        }

        [DatabaseFact]
        public void RepositoryRoundTrip()
        {
            var t = new DateTime(2024, 5, 1);
            // No save call appears, so the test relies on Create itself persisting each row before
            // the unit is disposed.
            using (var uw = new UnitOfWork())
            {
                for (int i = 0; i < 3; i++) uw.Ph1000Repository.Create(new Ph1000M { RecordTime = t.AddMinutes(i), SerialNumber = "S" + i });
                uw.Ph5000Repository.Create(new Ph5000M { RecordTime = t });
            }
            using (var uw = new UnitOfWork())
            {
                // RecordTime > t leaves out S0, whose time is exactly t, leaving S2 and then S1,
                // newest first.
                var rows = uw.Ph1000Repository.Retrieve(p => p.RecordTime > t, q => q.OrderByDescending(p => p.RecordTime)).ToList();
                Assert.Equal(new[] { "S2", "S1" }, rows.Select(p => p.SerialNumber));
                rows[0].SerialNumber = "changed";
                uw.Ph1000Repository.Update(rows[0]);
                // Deleting S1 leaves S0 and the renamed S2.
                uw.Ph1000Repository.Delete((int)rows[1].Id);
            }
            using (var uw = new UnitOfWork())
            {
                var rows = uw.Ph1000Repository.Retrieve(null, q => q.OrderBy(p => p.RecordTime)).ToList();
                Assert.Equal(new[] { "S0", "changed" }, rows.Select(p => p.SerialNumber));
                Assert.Equal("S0", uw.Ph1000Repository.Retrieve((int)rows[0].Id).SerialNumber);
                // ClearRepository, given the Ph1000 rows, empties only that table; the Ph5000 row
                // survives.
                uw.ClearRepository(rows);
                Assert.Empty(uw.Ph1000Repository.Retrieve());
                Assert.Single(uw.Ph5000Repository.Retrieve());
            }
        }
    }
}
