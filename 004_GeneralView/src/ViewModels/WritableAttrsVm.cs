using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Domin.Abstract;
using Infrastructure;
using Infrastructure.Concrete;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Mvvm;
using Services.Abstract;

namespace GeneralView.ViewModels
{
    /// <summary>
    /// Setting dialog in the manner of Ep2000ProRank1Vm for the models whose dialogs the shell opens
    /// without a view model (Ep3300Tlv, Pv2000PK). The data comes from SendPortsObject: the first
    /// reading fills the edit copy Setting, port and slave id; every reading refreshes Device.
    /// </summary>
    public class WritableAttrsVm<T> : BindableBase where T : DeviceModelBase, new()
    {
        private readonly IEventAggregator _ea;
        private readonly IExtractor _extractor;
        private readonly int[] _affectedAttrs;
        private readonly int[] _writableAttrs;
        private string _portName;
        private int _deviceId;
        private bool _firstOpen = true;

        private T _device;
        private T _setting;

        /// <summary>
        /// affectedAttrs is the model's list (settings and the live data shown with them); only its
        /// addresses from firstAddress to lastAddress, the dialog's rank, are written.
        /// </summary>
        public WritableAttrsVm(int[] affectedAttrs, int firstAddress, int lastAddress)
        {
            _affectedAttrs = affectedAttrs;
            _writableAttrs = affectedAttrs.Where(a => a >= firstAddress && a <= lastAddress).ToArray();
            _ea = ContainerLocator.Current.Resolve<IEventAggregator>();
            _extractor = ContainerLocator.Current.Resolve<IExtractor>();
            // Enabled once the first reading has filled Setting.
            ConfirmCommand = new DelegateCommand(Confirm, () => _setting != null);
            _ea.GetEvent<SendPortsObject>().Subscribe(GetDevice);
        }

        private void GetDevice(PortsObject obj)
        {
            if (obj.Device is T device)
            {
                if (_firstOpen)
                {
                    Setting = _extractor.SaveOriginalData<T>(_affectedAttrs, device);
                    _portName = obj.PortName;
                    _deviceId = device.DeviceId;
                    _firstOpen = false;
                }
                Device = _extractor.SaveOriginalData<T>(_affectedAttrs, device); //读取新数据，用于比较
            }
        }

        /// <summary>
        /// Writes the rank's registers where the edit copy differs from the latest reading.
        /// </summary>
        public DelegateCommand ConfirmCommand { get; }

        private void Confirm()
        {
            var changed = _extractor.FindDiffs<T>(_device, _setting, _writableAttrs);
            var cmds = _extractor.GenerateCommands(changed, _setting, _deviceId, false);
            _ea.GetEvent<SendCommandToStorage>().Publish(new KeyValuePair<string, List<WriteData>>(_portName, cmds));
        }

        /// <summary>
        /// Closes every window owned by the main window, not only this one.
        /// </summary>
        public DelegateCommand CloseCommand => new DelegateCommand(() =>
        {
            if (Application.Current.MainWindow != null)
            {
                foreach (var o in Application.Current.MainWindow.OwnedWindows)
                {
                    ((Window)o).Close();
                }
            }
        });

        public T Device
        {
            get => _device;
            set
            {
                _device = value;
                RaisePropertyChanged(nameof(Device));
            }
        }

        public T Setting
        {
            get => _setting;
            set
            {
                _setting = value;
                RaisePropertyChanged(nameof(Setting));
                ConfirmCommand.RaiseCanExecuteChanged();
            }
        }
    }
}
