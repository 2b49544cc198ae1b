using GeneralView.ViewModels;
using Infrastructure.Properties;
using Xunit;

namespace Tests.GeneralView
{
    /// <summary>
    /// The application parameters window stores its four settings and then asks to be closed.
    /// </summary>
    public class WindowsAppParamsTests
    {
        [Fact]
        public void ConfirmSavesTheSettings()
        {
            var s = Settings.Default;
            var before = (s.AutoSaveInterval, s.LoopInterval, s.WriteResultPopup, s.ShutdownCoolDown);
            try
            {
                var vm = new AppParamSetVm { AutoSave = 7, LoopInterval = 3, PopupResult = !before.WriteResultPopup, ShutdownTime = 90 };
                Assert.Equal(before, (s.AutoSaveInterval, s.LoopInterval, s.WriteResultPopup, s.ShutdownCoolDown));
                vm.ConfirmCommand.Execute(null);

                s.Reload(); // what Save stored
                Assert.Equal((7, 3, !before.WriteResultPopup, 90, true), (s.AutoSaveInterval, s.LoopInterval, s.WriteResultPopup, s.ShutdownCoolDown, vm.IsWinClose));
            }
            finally
            {
                (s.AutoSaveInterval, s.LoopInterval, s.WriteResultPopup, s.ShutdownCoolDown) = before;
                s.Save();
            }
        }
    }
}
