/*
 * Both tests change the real per-user Settings.Default. Each calls the save path, then reloads
 * from storage to see what was persisted. The finally blocks restore and save the original values,
 * so the user's settings outlive the test run.
 */
using GeneralView.ViewModels;
using Infrastructure.Properties;
using Prism.Ioc;
using Services.Abstract;
using Services.Concrete;
using Tests.TestSupport;
using Xunit;

namespace Tests.GeneralView
{
    /// <summary>
    /// The application parameters window stores its four settings and then asks to be closed; the
    /// Ep2000Pro dialog stores its shutdown options. Both in one class, as they share the settings.
    /// </summary>
    public class WindowsAppParamsTests
    {
        [Fact]
        public void ConfirmSavesTheSettings()
        {
            var s = Settings.Default;
            // Captured so that the finally block can put them back.
            var before = (s.AutoSaveInterval, s.LoopInterval, s.WriteResultPopup, s.ShutdownCoolDown);
            try
            {
                var vm = new AppParamSetVm { AutoSave = 7, LoopInterval = 3, PopupResult = !before.WriteResultPopup, ShutdownTime = 90 };
                // Setting the VM's properties alone leaves the stored settings untouched; only
                // Confirm writes them.
                Assert.Equal(before, (s.AutoSaveInterval, s.LoopInterval, s.WriteResultPopup, s.ShutdownCoolDown));
                vm.ConfirmCommand.Execute(null);

                s.Reload(); // what Save stored
                // IsWinClose set to true is the VM's request to close its window.
                Assert.Equal((7, 3, !before.WriteResultPopup, 90, true), (s.AutoSaveInterval, s.LoopInterval, s.WriteResultPopup, s.ShutdownCoolDown, vm.IsWinClose));
            }
            finally
            {
                (s.AutoSaveInterval, s.LoopInterval, s.WriteResultPopup, s.ShutdownCoolDown) = before;
                s.Save();
            }
        }

        [Fact]
        public void TheEp2000ProDialogSavesItsShutdownOptions()
        {
            // Extractor is registered for IExtractor before the VM is constructed.
            TestContainer.Ensure().RegisterSingleton<IExtractor, Extractor>();
            var s = Settings.Default;
            var before = (s.CanShutdownCouputer, s.ShutdownCoolDown);
            try
            {
                var vm = new Ep2000ProRank1Vm { CanShutdownComputer = !before.CanShutdownCouputer, ShutdownTime = 45 };
                // Called directly rather than through a command.
                vm.SaveShutdownOptions();

                s.Reload();
                Assert.Equal((!before.CanShutdownCouputer, 45), (s.CanShutdownCouputer, s.ShutdownCoolDown));
            }
            finally
            {
                (s.CanShutdownCouputer, s.ShutdownCoolDown) = before;
                s.Save();
            }
        }
    }
}
