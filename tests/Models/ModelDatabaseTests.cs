/*
 * Checks the persistence layer against a fresh database. Each device model must save to and load
 * from its own table. Every Modbus address a model declares must fall inside a seeded read block
 * for its device type. The Database collection keeps these tests from running in parallel with
 * others in that collection. The constructor runs before each test, so each one starts after
 * TestDatabase.Fresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Domin.Abstract;
using Domin.Concrete;
using Domin.Entities;
using Domin.Mods;
using Infrastructure.Attributes;
using Tests.TestSupport;
using Xunit;

namespace Tests.Models
{
    [Collection("Database")]
    public class ModelDatabaseTests
    {
        public ModelDatabaseTests()
        {
            TestContainer.Ensure();
            TestDatabase.Fresh();
        }

        [DatabaseFact]
        public void EachModelIsStoredInItsOwnTable()
        {
            // One fixed time is used for every record.
            var t = new DateTime(2024, 5, 1);
            using (var uw = new UnitOfWork())
            {
                uw.Ep3300Repository.Create(new Ep3300M { RecordTime = t, GridVoltage = 230.5, SystemFault = "f" });
                // Properties of both shared bases (BatteryVoltage, PVVoltage) are columns of each table.
                uw.Ph1800Repository.Create(new Ph1800M { RecordTime = t, BatteryVoltage = 48.1, PVVoltage = 101.5, WorkStateStr = "a" });
                uw.Ep180010414Repository.Create(new Ep180010414M { RecordTime = t, BatteryVoltage = 24.2, WorkStateStr = "b" });
                uw.Cdy10414Repository.Create(new Cdy10414M { RecordTime = t, BatteryVoltage = 12.3, PVVoltage = 99.5, WorkStateStr = "c" });
                // SerialNumber is stored as text, and BatterySoc and ActivePowerRead come back as
                // short? values.
                uw.Ph1100Repository.Create(new Ph1100M { RecordTime = t, SerialNumber = "000010000200003", BatterySoc = 80, ActivePowerRead = 95 });
            }
            // A second UnitOfWork reads the rows back, so the asserts see stored values rather
            // than the objects just created.
            using (var uw = new UnitOfWork())
            {
                // Single also proves exactly one row was written to each table.
                Assert.Equal((230.5, "f"), uw.Ep3300Repository.Retrieve().Select(d => (d.GridVoltage, d.SystemFault)).Single());
                Assert.Equal((48.1, 101.5, "a"), uw.Ph1800Repository.Retrieve().Select(d => (d.BatteryVoltage, d.PVVoltage, d.WorkStateStr)).Single());
                Assert.Equal((24.2, "b"), uw.Ep180010414Repository.Retrieve().Select(d => (d.BatteryVoltage, d.WorkStateStr)).Single());
                Assert.Equal((12.3, 99.5, "c"), uw.Cdy10414Repository.Retrieve().Select(d => (d.BatteryVoltage, d.PVVoltage, d.WorkStateStr)).Single());
                Assert.Equal(("000010000200003", (short?)80, (short?)95), uw.Ph1100Repository.Retrieve().Select(d => (d.SerialNumber, d.BatterySoc, d.ActivePowerRead)).Single());
            }
            using (var db = new PmEntities())
            {
                // sqlite_master is SQLite's own catalog, and its rows of type 'table' name every
                // table.
                var tables = db.Database.SqlQuery<string>("select name from sqlite_master where type = 'table'").ToList();
                // One table per model; the shared bases get none.
                Assert.Superset(new HashSet<string> { "Ep3300M", "Ph1800M", "Ep180010414M", "Cdy10414M", "Ph1100M" }, tables.ToHashSet());
                Assert.DoesNotContain(tables, n => n.Contains("ModelBase"));
            }
        }

        [DatabaseFact]
        public void EachModelReadsOnlyItsSeededBlocksAndWritesOnlyItsRegisters()
        {
            // Each entry pairs a device type with its model class and the writable addresses to
            // check; null skips the writable check for that model.
            var models = new (DeviceType Type, Type Model, int[] Writable)[]
            {
                (DeviceType.Ep3300, typeof(Ep3300M), Ep3300M.AffectAddress),
                (DeviceType.Ph1800, typeof(Ph1800M), Ph1800M.AffectAddress),
                (DeviceType.Ep180010414, typeof(Ep180010414M), null),
                (DeviceType.Cdy10414, typeof(Cdy10414M), Ph1800M.AffectAddress),
                (DeviceType.Ph1100, typeof(Ph1100M), Ph1100M.RegisterAddressWR)
            };
            using var uw = new UnitOfWork();
            // The blocks are read once and shared by every model's check.
            var blocks = uw.GetDataInfoRepository.Retrieve().ToList();
            foreach (var m in models)
            {
                // GetProperties returns public properties including inherited ones, so registers
                // on the shared bases are checked as well.
                var addresses = m.Model.GetProperties()
                    .SelectMany(p => p.GetCustomAttributes(typeof(ModbusAttribute), false).Cast<ModbusAttribute>())
                    .Select(a => a.Address).ToList();
                // A register outside every block of its type would never be filled by a read.
                Assert.All(addresses, a => Assert.Contains(blocks, b => b.DeviceType == m.Type && a >= b.StartAddress && a < b.StartAddress + b.FeildLength));
                // The dialogs seed their fields from the registers at the writable addresses.
                if (m.Writable != null) Assert.All(m.Writable, a => Assert.Contains(a, addresses));
            }
        }
    }
}
