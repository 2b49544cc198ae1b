/*
 * Edits four application settings: the constructor copies AutoSave, LoopInterval, PopupResult and
 * ShutdownTime from Settings.Default into bindable properties, the view changes them, and Confirm
 * writes them back and persists them. Nothing reaches the settings store until Confirm runs, so
 * leaving the view any other way keeps the stored values as they were.
 */
using Infrastructure.Properties;
using Prism.Commands;
using Prism.Mvvm;

namespace GeneralView.ViewModels
{
    public sealed class AppParamSetVm : BindableBase
    {
        private int _autoSave;
        /// <summary>
        /// Starts false and is set only by Confirm; each set raises a notification even when the
        /// value is unchanged, as no setter in this class compares the old and new values.
        /// </summary>
        private bool _isWinClose;
        private int _loopInterval;
        private bool _popupResult;
        private int _shutdownTime;

        public AppParamSetVm()
        {
            AutoSave = Settings.Default.AutoSaveInterval;
            LoopInterval = Settings.Default.LoopInterval;
            PopupResult = Settings.Default.WriteResultPopup;
            ShutdownTime = Settings.Default.ShutdownCoolDown;
        }

        public bool IsWinClose
        {
            get => _isWinClose;
            set
            {
                _isWinClose = value;
                RaisePropertyChanged();
            }
        }

        public int AutoSave
        {
            get => _autoSave;
            set
            {
                _autoSave = value;
                RaisePropertyChanged();
            }
        }

        public int LoopInterval
        {
            get => _loopInterval;
            set
            {
                _loopInterval = value;
                RaisePropertyChanged();
            }
        }

        public bool PopupResult
        {
            get => _popupResult;
            set
            {
                _popupResult = value;
                RaisePropertyChanged();
            }
        }

        public int ShutdownTime
        {
            get => _shutdownTime;
            set
            {
                _shutdownTime = value;
                RaisePropertyChanged();
            }
        }

        public DelegateCommand ConfirmCommand => new DelegateCommand(Confirm);

        private void Confirm()
        {
            Settings.Default.AutoSaveInterval = AutoSave;
            Settings.Default.LoopInterval = LoopInterval;
            Settings.Default.WriteResultPopup = PopupResult;
            Settings.Default.ShutdownCoolDown = ShutdownTime;
            // Save persists the four values just assigned, so it must come after them or the old
            // values would be stored.
            Settings.Default.Save();
            IsWinClose = true;
        }
    }
}
