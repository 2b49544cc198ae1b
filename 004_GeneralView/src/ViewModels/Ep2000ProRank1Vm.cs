/*
 * Backs a settings page for an Ep2000ProM device that shows live data and writes user edits. Each
 * SendPortsObject event carrying an Ep2000ProM refreshes the Ep2000Pro snapshot of its writable
 * registers. The first such event also takes a second snapshot, SettingEp20000Pro, for the view to
 * edit, and records the port, device id and CanSetting. ConfirmCommand either publishes the
 * differences between the two snapshots as write commands or publishes one fixed register write,
 * then blocks writing for five seconds. Shutdown options are read from application settings at
 * construction and written back by SaveShutdownOptions.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Domin.Entities;
using Infrastructure;
using Infrastructure.Abstract;
using Infrastructure.Concrete;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Mvvm;
using Services.Abstract;

namespace GeneralView.ViewModels
{
    /// <summary>
    /// 工厂内部的超级管理员权限
    /// </summary>
    public class Ep2000ProRank1Vm : BindableBase
    {
        private readonly IEventAggregator _ea;
        private readonly IModbusDataHandler _handler;
        /// <summary>
        /// _portName and _deviceId stay null and 0 until the first Ep2000ProM event and are not
        /// updated by later events, even from another port.
        /// </summary>
        private string _portName;
        private readonly IExtractor _extractor;
        private int _deviceId;

        private Ep2000ProM _ep2000Pro;
        /// <summary>
        /// Editable copy taken once; later events leave it untouched, so fresh readings never
        /// overwrite user edits.
        /// </summary>
        private Ep2000ProM _settingEp20000Pro;

        private bool _canSetting = false;
        /// <summary>
        /// Guards the one-time capture in GetEp2000Pro; it is never set back to true, so the
        /// capture happens once per instance.
        /// </summary>
        private bool _firstOpen = true;

        /// <summary>
        /// ConfirmCommand clears this and a background task restores it five seconds later.
        /// </summary>
        private bool _canWrite = true;


        private bool _canShutdownComputer = false;
        private int _shutdownTime = 0;

        public Ep2000ProRank1Vm()
        {
            _ea = ContainerLocator.Current.Resolve<IEventAggregator>();
            // Subscribing without a ThreadOption runs GetEp2000Pro on the publishing thread, so
            // its property notifications come from that thread.
            _ea.GetEvent<SendPortsObject>().Subscribe(GetEp2000Pro);
            _handler = ContainerLocator.Current.Resolve<IModbusDataHandler>();
            _extractor = ContainerLocator.Current.Resolve<IExtractor>();
            // Persisted values are read once; edits in the view stay in this instance until
            // SaveShutdownOptions runs.
            CanShutdownComputer = Infrastructure.Properties.Settings.Default.CanShutdownCouputer;
            ShutdownTime = Infrastructure.Properties.Settings.Default.ShutdownCoolDown;

        }

        /// <summary>
        /// Events for other device types are ignored; both snapshots use WritableAttrs, the same
        /// list ConfirmCommand passes to FindDiffs.
        /// </summary>
        private void GetEp2000Pro(PortsObject obj)
        {
            if (obj.Device is Ep2000ProM pro)
            {
                if (_firstOpen)
                {
                    SettingEp20000Pro = _extractor.SaveOriginalData<Ep2000ProM>(Ep2000ProM.WritableAttrs, pro);
                    _portName = obj.PortName;
                    _deviceId = pro.DeviceId;
                    // Settings are editable only if DelayType was non-zero at first contact; later
                    // DelayType changes do not update CanSetting.
                    CanSetting = pro.DelayType != 0;
                    _firstOpen = false;
                }
                Ep2000Pro = _extractor.SaveOriginalData<Ep2000ProM>(Ep2000ProM.WritableAttrs, pro); //读取新数据，用于比较

            }
        }



        /// <summary>
        /// A parameter other than "1" or "2" sends nothing but still disables writing for five
        /// seconds.
        /// </summary>
        public DelegateCommand<string> ConfirmCommand => new DelegateCommand<string>(s =>
        {
            CanWrite = false;
            switch (s)
            {
                //发送常规值
                case "1":
                    // Compares the latest live snapshot with the edited copy; GenerateCommands is
                    // then handed the differences, the edited copy, the device id and false.
                    var changed = _extractor.FindDiffs<Ep2000ProM>(_ep2000Pro, _settingEp20000Pro,
                        Ep2000ProM.WritableAttrs);
                    var cmds = _extractor.GenerateCommands(changed, _settingEp20000Pro, _deviceId, false);
                    _ea.GetEvent<SendCommandToStorage>().Publish(new KeyValuePair<string, List<WriteData>>(_portName, cmds));
                    break;
                //重启
                case "2":
                    // The one-element array selects the multiple-register form of WriteData, with
                    // 0 in the single-value slot, writing 1 to register 32000.
                    ushort[] values = { 1 };
                    WriteData command = new WriteData((byte)_deviceId, 32000, 0, values);
                    _ea.GetEvent<SendCommandToStorage>().Publish(new KeyValuePair<string, List<WriteData>>(_portName, new List<WriteData>() { command }));
                    break;
            }
            // Sleeps on a pool thread instead of the UI thread, then restores CanWrite through the
            // dispatcher so the change happens on the UI thread.
            Task t = new Task(() =>
            {
                Thread.Sleep(5000);
                Application.Current.Dispatcher.Invoke(() => CanWrite = true);   
            });
            t.Start();
        });

        /// <summary>
        /// Closes every window owned by the main window, whatever its view model.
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


        public Ep2000ProM Ep2000Pro
        {
            get => _ep2000Pro;
            set
            {
                if (Equals(value, _ep2000Pro)) return;
                _ep2000Pro = value;
                RaisePropertyChanged(nameof(Ep2000Pro));
            }
        }

        public Ep2000ProM SettingEp20000Pro
        {
            get => _settingEp20000Pro;
            set
            {
                if (Equals(value, _settingEp20000Pro)) return;
                _settingEp20000Pro = value;
                RaisePropertyChanged(nameof(SettingEp20000Pro));
            }
        }

        public bool CanSetting
        {
            get => _canSetting;
            set
            {
                if (value == _canSetting) return;
                _canSetting = value;
                RaisePropertyChanged(nameof(CanSetting));
            }
        }

        public bool CanWrite
        {
            get => _canWrite;
            set
            {
                if (value == _canWrite) return;
                _canWrite = value;
                RaisePropertyChanged(nameof(CanWrite));
            }
        }

        public bool CanShutdownComputer
        {
            get => _canShutdownComputer;
            set
            {
                if (value == _canShutdownComputer) return;
                _canShutdownComputer = value;
                RaisePropertyChanged(nameof(CanShutdownComputer));
            }
        }

        public int ShutdownTime
        {
            get => _shutdownTime;
            set
            {
                if (value == _shutdownTime) return;
                _shutdownTime = value;
                RaisePropertyChanged(nameof(ShutdownTime));
            }
        }

        /// <summary>
        /// The view saves the shutdown options when it closes, only if a value changed.
        /// </summary>
        public void SaveShutdownOptions()
        {
            // Tracks whether either setting differed, so Save runs at most once and not at all
            // when both already match.
            bool switchChanged = false;
            if (Infrastructure.Properties.Settings.Default.CanShutdownCouputer != _canShutdownComputer)
            {
                Infrastructure.Properties.Settings.Default.CanShutdownCouputer = _canShutdownComputer;
                switchChanged = true;
            }
            if (Infrastructure.Properties.Settings.Default.ShutdownCoolDown != _shutdownTime)
            {
                Infrastructure.Properties.Settings.Default.ShutdownCoolDown = _shutdownTime;
                switchChanged = true;
            }

            if (switchChanged)
            {
                Infrastructure.Properties.Settings.Default.Save();
            }
        }

    }
}
