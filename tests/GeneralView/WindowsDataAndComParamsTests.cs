/*
 * Each test builds a fresh database and registers one UnitOfWork in the container, where the view
 * models can obtain it. DataViewModel and ComParmsSettingVm are then driven through their
 * commands. The tests check both the view model state and what a new UnitOfWork reads back.
 */
using System.Linq;
using System.Windows.Input;
using Domin.Concrete;
using Domin.Entities;
using Domin.Mods;
using GeneralView.ViewModels;
using Prism.Ioc;
using Tests.TestSupport;
using Xunit;

namespace Tests.GeneralView
{
    /// <summary>
    /// The stored-data window and the communication parameters window on a fresh database.
    /// </summary>
    [Collection("Database")]
    public class WindowsDataAndComParamsTests
    {
        /// <summary>
        /// Resets the database before opening the unit that is then registered as the shared
        /// instance.
        /// </summary>
        private static UnitOfWork FreshUnit()
        {
            var c = TestContainer.Ensure();
            WpfStandIn.Install();
            TestDatabase.Fresh();
            var uw = new UnitOfWork();
            c.RegisterInstance(uw);
            return uw;
        }

        [DatabaseFact]
        public void RowsAreGroupedBySerialNumberAndClearDeletesTheShownGroupOrAll()
        {
            var uw = FreshUnit();
            foreach (var sn in new[] { "A", "A", "B", "C" }) uw.Ph1100Repository.Create(new Ph1100M { SerialNumber = sn });
            // SerialNumber names the property that rows are grouped by.
            var vm = new DataViewModel<Ph1100M>(uw.Ph1100Repository.Retrieve(), "SerialNumber");

            // Distingguish lists the distinct serial numbers; the first, A, is selected at the
            // start, showing its two rows.
            Assert.Equal(new[] { "A", "B", "C" }, vm.Distingguish);
            Assert.Equal(2, vm.DeviceData.Count);
            vm.SelectedDisting = "B";
            Assert.Equal("B", Assert.Single(vm.DeviceData).SerialNumber);

            vm.ClearCommand.Execute(null);
            Assert.Equal(new[] { "A", "A", "C" }, uw.Ph1100Repository.Retrieve().Select(p => p.SerialNumber).OrderBy(s => s));
            // Once group B is deleted, the selection falls back to A and its two rows.
            Assert.Equal(("A", 2), (vm.SelectedDisting, vm.DeviceData.Count));

            vm.ClearAll = true;
            vm.ClearCommand.Execute(null);
            Assert.Empty(uw.Ph1100Repository.Retrieve());
            // Err stays null after both clears succeed.
            Assert.Null(vm.Err);
        }

        [DatabaseFact]
        public void ConfirmStoresTheParametersWithTheirIdsAndSetToDefaultRestoresThem()
        {
            FreshUnit();
            var vm = new ComParmsSettingVm();
            var ph18 = vm.CommParamses.Single(p => p.ProtocolType == ProtocolType.Ph18Series);
            // Edited on the VM's own objects; nothing is stored until Confirm runs.
            ph18.DeviceIds = "7";
            ph18.PortBaudrate = 9600;

            // ConfirmCommand is typed on WPF's Window, which this project does not reference.
            ((ICommand)typeof(ComParmsSettingVm).GetProperty("ConfirmCommand").GetValue(vm)).Execute(null);
            using (var uw = new UnitOfWork())
            {
                var stored = uw.CommParamsRepository.Retrieve().Single(p => p.ProtocolType == ProtocolType.Ph18Series);
                Assert.Equal(("7", 9600), (stored.DeviceIds, stored.PortBaudrate));
                var rows = uw.GetDataInfoRepository.Retrieve().ToList();
                // Confirm also copies the new id onto the read-block rows: the Ph1800 and Cdy10414
                // rows take 7, while the Ep3300 rows keep 10.
                Assert.All(rows.Where(i => i.DeviceType is DeviceType.Ph1800 or DeviceType.Cdy10414), i => Assert.Equal(7, i.DeviceId));
                Assert.All(rows.Where(i => i.DeviceType == DeviceType.Ep3300), i => Assert.Equal(10, i.DeviceId));
            }

            // SetToDefault stores the seeded values again, 4 and 19200, as in DatabaseTests.
            vm.SetToDefaultCommand.Execute(null);
            using (var uw = new UnitOfWork())
            {
                var stored = uw.CommParamsRepository.Retrieve().Single(p => p.ProtocolType == ProtocolType.Ph18Series);
                Assert.Equal(("4", 19200), (stored.DeviceIds, stored.PortBaudrate));
            }
        }
    }
}
