/*
 * Runs the main window of a serial-port device monitor. It keeps one Courier per serial port name,
 * runs a reader task for each active courier, shows the selected courier's devices as tabs, stores
 * their readings on a timer and opens setting dialogs that queue writes. A UI-thread timer matches
 * the courier list to the ports the system reports, picks a working courier and publishes the open
 * tab's device. MainWorker_DoWork, on a background thread, starts and cancels ReadFromPort tasks
 * to follow courier states. Writes reach a device through the SendCommandToStorage event or by
 * direct enqueue, and each reader sends queued commands before it reads.
 */
using CC.Themes;
using Domin.Abstract;
using Domin.Concrete;
using Domin.Entities;
using Domin.Mods;
using GeneralView.ViewModels;
using GeneralView.ViewModels.Charts;
using GeneralView.Views;
using GeneralView.Views.charts;
using GeneralView.Views.MainViews;
using GeneralView.Views.WriteSub;
using Infrastructure;
using Infrastructure.Abstract;
using Infrastructure.Concrete;
using Infrastructure.Properties;
using Microsoft.Win32;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Mvvm;
using Services.Abstract;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Threading;

namespace SolarMonitor
{
    /// <summary>
    /// Prism view model for the main window. It starts two dispatcher timers in its constructor,
    /// and its Dispose stops them, cancels the port readers and disposes the UnitOfWork it was
    /// given.
    /// </summary>
    public class ShellViewModule : BindableBase, IDisposable
    {
        #region filed

        /// <summary>
        /// Created on the first ShowThemeSelecter call and shown again by every later call.
        /// </summary>
        private ThemeSwitcher _themeWindow;
        /// <summary>
        /// Resolved from the Prism container when the instance is constructed, separately from the
        /// handler injected into _mdh.
        /// </summary>
        protected readonly IModbusDataHandler Mdh = ContainerLocator.Current.Resolve<IModbusDataHandler>();
        private readonly IEventAggregator _ea;
        private readonly ILogger _logger;
        /// <summary>
        /// The interval is AutoSaveInterval seconds in test mode and AutoSaveInterval minutes in
        /// user mode. For example, a setting of 5 gives 5 s or 300 s. The constructor,
        /// RunModeChangeCommand and Default_PropertyChanged all compute it in this same way.
        /// </summary>
        private readonly DispatcherTimer _autoSaveTimer = new DispatcherTimer();
        /// <summary>
        /// Read descriptors loaded once in the constructor. Readers pass them to Read for every
        /// device type except Cdy10414, which reads only the subset that ProbeValidRange returns.
        /// </summary>
        private List<InfoOfGetData> _infoOfGetDatas;
        private readonly IModbusDataHandler _mdh;
        /// <summary>
        /// Its DoWork handler is MainWorker_DoWork, the loop that starts and cancels the per-port
        /// reader tasks.
        /// </summary>
        public readonly BackgroundWorker _mainWorker = new BackgroundWorker();
        /// <summary>
        /// Receives the open tab's device on each reconcile pass and holds the trigger that
        /// AutoTest sets and resets.
        /// </summary>
        private readonly IModelConverter _modelConverter;
        /// <summary>
        /// Performs the Scan, ProbeValidRange, Write and Read calls that ReadFromPort makes for
        /// each courier.
        /// </summary>
        private readonly IPortCommService _portCommService;
        /// <summary>
        /// Main loop timer on the UI dispatcher. It ticks every LoopInterval seconds and runs
        /// Timer_Tick.
        /// </summary>
        private readonly DispatcherTimer _timer = new DispatcherTimer();
        /// <summary>
        /// Used only in the constructor's error message.
        /// </summary>
        private readonly string inistanceName = "ShellViewModule";
        /// <summary>
        /// False is user mode and true is test mode. Test mode makes SetErr show full exception
        /// text in Err and counts the auto-save interval in seconds instead of minutes.
        /// </summary>
        private bool _runMode = false;
        /// <summary>
        /// Gives access to the repositories for every device type and for the communication and
        /// read settings. Dispose disposes it.
        /// </summary>
        private readonly UnitOfWork _unit;
        /// <summary>
        /// Its current user decides the login button text, and its UserChanged event closes the
        /// owned dialogs.
        /// </summary>
        private readonly IUserStore _user;
        /// <summary>
        /// ReconcilePorts clears this flag while it runs and restores it in its finally block.
        /// </summary>
        private bool _canReconcile = true;
        /// <summary>
        /// Counts the ticks while Err is non-empty. Timer_Tick resets it when it clears the
        /// message.
        /// </summary>
        private int _errTimerCount = 0;
        /// <summary>
        /// These three are supplied by SetUsedControl and stay null until it is called.
        /// </summary>
        private Grid _mainGrid;
        private Window _mainWindow;
        private Popup _resultPopup;
        /// <summary>
        /// Reloaded from the repository on every tick. Readers that scan a port use only the
        /// entries whose Enable is set.
        /// </summary>
        public List<CommParams> CommParams { get; set; } = new List<CommParams>();

        #endregion

        #region property

        #region ex

        private string _err;

        /// <summary>
        /// Error text bound to the shell. SetErr fills it only in test mode, while Serial1800Action
        /// and ShowInstructions set it in any mode. Timer_Tick clears it on the third tick that
        /// finds it non-empty.
        /// </summary>
        public string Err
        {
            get => _err;
            set
            {
                _err = value;
                RaisePropertyChanged("Err");
            }
        }

        /// <summary>
        /// One courier per serial port name. MainWorker_DoWork locks this collection while it takes
        /// its snapshot, and ReconcilePorts locks it while adding and removing couriers, so both
        /// sides use this one object as the lock.
        /// </summary>
        private ObservableCollection<Courier> _couriers = new ObservableCollection<Courier>();

        public ObservableCollection<Courier> Couriers
        {
            get => _couriers;
            set
            {
                _couriers = value;
                RaisePropertyChanged("Couriers");
            }
        }

        private Courier _selectedCourier;

        /// <summary>
        /// Setting a different courier rebuilds the tab area through SelectedCourierChanged before
        /// the change is announced. Setting the same courier again does nothing, so ReconcilePorts
        /// does not rebuild the tabs on every tick.
        /// </summary>
        public Courier SelectedCourier
        {
            get => _selectedCourier;
            set
            {
                if (value == _selectedCourier) return;
                _selectedCourier = value;
                // SelectedCourierChanged iterates _selectedCourier, so the field must be assigned
                // before this call.
                SelectedCourierChanged(value);
                RaisePropertyChanged("SelectedCourier");
            }
        }

        private TabItem _selectedItem;

        /// <summary>
        /// The tab chosen in the TabControl that SelectedCourierChanged builds; that control's
        /// binding writes here. Its content drives GetInverterState, Serial1800Action,
        /// DeviceSetting and the converter hand-off in ReconcilePorts.
        /// </summary>
        public TabItem SelectedItem
        {
            get => _selectedItem;
            set
            {
                if (Equals(value, _selectedItem)) return;
                _selectedItem = value;
                RaisePropertyChanged("SelectedItem");
            }
        }

        private List<DeviceType> _deviceTypes = new List<DeviceType>();

        /// <summary>
        /// The constructor fills this with every DeviceType value except None.
        /// </summary>
        public List<DeviceType> DeviceTypes
        {
            get => _deviceTypes;
            set
            {
                if (value == _deviceTypes) return;
                _deviceTypes = value;
                RaisePropertyChanged("DeviceTypes");
            }
        }

        #region 1800Use

        /// <summary>
        /// RegistCommand creates it with CanDeviceSetting as its guard. It is disabled while no
        /// courier is selected or the selected courier still has queued commands.
        /// </summary>
        public DelegateCommand<string> DeviceSettingCommand { get; set; }

        #endregion

        /// <summary>
        /// Each read of these expression-bodied properties builds a new command instance, and none
        /// of them has a can-execute guard.
        /// </summary>
        public DelegateCommand<DeviceType?> ShowDataCommand => new DelegateCommand<DeviceType?>(ShowData);

        /// <summary>
        /// Reads Login while the current user has Id 1 and Logout otherwise. Log and
        /// LoginAdminCommand set it after each login change.
        /// </summary>
        private string _logBtnText = "Login";

        public string LogBtnText
        {
            get => _logBtnText;
            set
            {
                if (value == _logBtnText) return;
                _logBtnText = value;
                RaisePropertyChanged("LogBtnText");
            }
        }

        public DelegateCommand LogCommand => new DelegateCommand(Log);
        public DelegateCommand SetAppParamsCommand => new DelegateCommand(SetAppParams);
        public DelegateCommand SetCommunationParamsCommand => new DelegateCommand(SetCommunationParams);
        public DelegateCommand ShowThemeSelecterCommand => new DelegateCommand(ShowThemeSelecter);
        public DelegateCommand ShowAboutCommand => new DelegateCommand(ShowAbout);
        public DelegateCommand ShowInstructionsCommand => new DelegateCommand(ShowInstructions);
        /// <summary>
        /// Also built by RegistCommand and guarded by CanDeviceSetting. Timer_Tick re-evaluates
        /// both guards on every tick.
        /// </summary>
        public DelegateCommand<string> Serial1800ActionCommand { get; set; }
        public DelegateCommand AutoTestCommand => new DelegateCommand(AutoTest);

        /// <summary>
        /// Toggles between test and user mode and shows the new mode in a message box. It then
        /// recomputes the auto-save interval in the matching unit.
        /// </summary>
        public DelegateCommand RunModeChangeCommand => new DelegateCommand(() =>
        {
            try
            {
                _runMode = !_runMode;
                MessageBox.Show(_runMode ? "测试模式" : "用户模式");
                _autoSaveTimer.Interval = TimeSpan.FromSeconds(_runMode ?
                    Settings.Default.AutoSaveInterval :
                    Settings.Default.AutoSaveInterval * 60);
            }
            catch (Exception ex)
            {
                _logger.Info(ex.Message);
                _logger.Info(ex.StackTrace);

                SetErr(ex, "[RunModeChangeCommand]");
            }
        });
        /// <summary>
        /// Opens the login dialog with a LoginVm built from 3. After the dialog closes, it updates
        /// the button text from whichever user is then current.
        /// </summary>
        public DelegateCommand LoginAdminCommand => new DelegateCommand(() =>
        {
            LoginView loginAdmin = new LoginView() { DataContext = new LoginVm(3), Owner = _mainWindow };
            loginAdmin.ShowDialog();
            LogBtnText = _user.GetCurrentUser().Id == 1 ? "Login" : "Logout";
        });

        #endregion

        #endregion

        /// <summary>
        /// Wires the event handlers and loads the communication parameters and read descriptors. It
        /// then creates a courier for each port present, creates the guarded commands and starts
        /// both timers. Any exception skips every later step and is shown in a message box. A
        /// failed constructor can therefore leave the timers stopped or the commands unset.
        /// </summary>
        public ShellViewModule(UnitOfWork unit, IPortCommService portCommService,
            IUserStore user, IModbusDataHandler mdh, IModelConverter modelConverter, IEventAggregator ea,
            ILogger logger)
        {
            _unit = unit;
            _portCommService = portCommService;
            _user = user;
            _mdh = mdh;
            _modelConverter = modelConverter;
            _ea = ea;
            _logger = logger;
            try
            {
                // A user change closes every owned dialog; see User_UserChanged.
                _user.UserChanged += User_UserChanged;
                // Writes published by the dialogs are queued on the courier of the named port; its
                // reader sends them before the next read.
                _ea.GetEvent<SendCommandToStorage>().Subscribe(kv =>
                    kv.Value.ForEach(w => Couriers.FirstOrDefault(p => p.PortName == kv.Key)?.Commands.Enqueue(w)));
                // Attaches the loop only. MainWorker_DoWork runs once the worker is started with
                // RunWorkerAsync.
                _mainWorker.DoWork += MainWorker_DoWork;
                _timer.Interval = TimeSpan.FromSeconds(Settings.Default.LoopInterval);
                _autoSaveTimer.Interval = TimeSpan.FromSeconds(_runMode ?
                    Settings.Default.AutoSaveInterval :
                    Settings.Default.AutoSaveInterval * 60);
                // Any change to any settings property re-applies both timer intervals.
                Settings.Default.PropertyChanged += Default_PropertyChanged;

                // Loaded here so that CommParams holds values before any reader scans. Timer_Tick
                // reloads it afterwards.
                CommParams = _unit.CommParamsRepository.Retrieve().ToList();
                if (CommParams == null)
                {
                    throw new Exception("[" + inistanceName + "]Can not get Serial port paramses of app.");
                }

                // A port that cannot be opened at start-up gets Disabled, so the worker starts no
                // reader for it. The other ports start in Scanning, which the worker treats as
                // active.
                foreach (string name in SerialPort.GetPortNames())
                {
                    if (IsPortInUse(name))
                    {
                        Couriers.Add(new Courier(name, PortStates.Disabled));
                    }
                    else
                    {
                        Couriers.Add(new Courier(name, PortStates.Scanning));
                    }
                }

                // Must come before the first timer tick, because Timer_Tick calls RaiseCommand on
                // both commands.
                RegistCommand();

                _infoOfGetDatas = new List<InfoOfGetData>(_unit.GetDataInfoRepository.Retrieve());

                // Timer_Tick and AutoSaveTimer_Tick run on the UI dispatcher, and the first tick
                // of each comes one interval after Start.
                _timer.Tick += Timer_Tick;
                _timer.Start();

                _autoSaveTimer.Tick += AutoSaveTimer_Tick;
                _autoSaveTimer.Start();
                // Every value from GetValues is a DeviceType, so the pattern test always succeeds
                // and the condition reduces to t != None.
                foreach (var type in Enum.GetValues(typeof(DeviceType)))
                {
                    if (!(type is DeviceType t) || t != DeviceType.None)
                        DeviceTypes.Add((DeviceType)type);
                }
            }
            catch (Exception ex)
            {
                _logger.Info(ex.Message);
                _logger.Info(ex.StackTrace);
                MessageBox.Show(Helper.GetInnerExcepetionInfo(ex));
            }
        }

        /// <summary>
        /// Supplies the UI elements this view model manipulates directly: the grid that
        /// SelectedCourierChanged fills, the popup that ReconcilePorts uses for write results, and
        /// the owner window for dialogs and for User_UserChanged. It should run before the first
        /// timer tick. Until then ReconcilePorts fails at the popup and the tab rebuild throws;
        /// both are caught and logged.
        /// </summary>
        public void SetUsedControl(Grid g, Popup p, Window mainWindow)
        {
            _mainGrid = g;
            _resultPopup = p;
            _mainWindow = mainWindow;
        }

        /// <summary>
        /// Static, so every instance shares it. It maps each courier that has a live reader to that
        /// reader's cancellation source. The worker adds entries and removes those of couriers that
        /// leave the active set, and ReadFromPort removes its own entry when it ends on an error.
        /// </summary>
        private static readonly ConcurrentDictionary<Courier, CancellationTokenSource> _portTasks = new ConcurrentDictionary<Courier, CancellationTokenSource>();

        /// <summary>
        /// Keeps exactly one reader task per courier whose state is Working or Scanning. Each pass
        /// compares the current set with the previous pass. A reader is started for every courier
        /// of the set that has none, as when it entered the set or its reader ended on an error,
        /// and cancelled for every courier that left it, for example when it turns Disabled or is
        /// unplugged. A courier moving from Scanning to Working stays in the
        /// set, so the same reader carries on and opens the port itself.
        /// </summary>
        private void MainWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            var cancellationTokenSource = new CancellationTokenSource();
            var cancellationToken = cancellationTokenSource.Token;
            // Holds the active set from the previous pass, so removedPorts gets exactly the
            // couriers that have left the set since then.
            var previousCouriers = new HashSet<Courier>();

            while (!cancellationToken.IsCancellationRequested)
            {
                Courier[] currentCouriers;
                // The UI thread adds and removes couriers under the same lock.
                lock (_couriers)
                    currentCouriers = Couriers
                        .Where(p => p.PortState is PortStates.Working or PortStates.Scanning)
                        .ToArray();

                // Except and the _portTasks key both rely on Courier equality, so both must agree
                // on what counts as the same port. A courier whose reader ended on an error has no
                // entry left and gets a new reader.
                var newPorts = currentCouriers.Where(p => !_portTasks.ContainsKey(p)).ToList();
                // Example: the previous set is {COM3, COM4}, the current set is {COM4, COM5}, and
                // readers exist for COM3 and COM4. Then newPorts is {COM5} and removedPorts is
                // {COM3}.
                var removedPorts = previousCouriers.Except(currentCouriers).ToList();

                foreach (Courier port in newPorts)
                {
                    _logger?.Info($"当前使用的串口: {port.PortName}");

                    var cts = new CancellationTokenSource();
                    // The entry is stored before the task starts, so the next pass treats this
                    // courier as having a reader even before ReadFromPort begins.
                    _portTasks[port] = cts;
                    // Because the token is passed to Task.Run, a cancel issued before the task is
                    // scheduled skips ReadFromPort entirely. Otherwise the reader notices the
                    // cancel at its next loop check.
                    Task.Run(() => ReadFromPort(port, cts.Token), cts.Token);

                }

                foreach (Courier port in removedPorts)
                {
                    _logger?.Info($"当前静止的串口: {port.PortName}");

                    // TryRemove fails when the reader has already removed its own entry after an
                    // error. In that case there is nothing to cancel.
                    if (_portTasks.TryRemove(port, out CancellationTokenSource cts))
                    {
                        // The reader leaves its loop at the next check, and its finally block
                        // closes the port.
                        cts.Cancel();
                    }
                }

                // Built from the snapshot rather than from _portTasks. A courier whose reader
                // failed but which is still active is therefore not counted as removed on the next
                // pass.
                previousCouriers = new HashSet<Courier>(currentCouriers);
                // Paced like the readers: a loop without a pause holds a core.
                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// Runs on the UI thread from Timer_Tick. It matches the courier list to the port names the
        /// system reports and re-initializes faulty couriers. It keeps SelectedCourier on a working
        /// courier, shows pending write results, and passes the open tab's device to the model
        /// converter and to SendPortsObject subscribers.
        /// </summary>
        private void ReconcilePorts()
        {
            _canReconcile = false;
            try
            {
                string[] curPorts = SerialPort.GetPortNames();// 获取当前串口
                // A courier whose port name no longer appears is dropped. The worker then sees it
                // leave the active set and cancels its reader.
                Courier[] removedCourier = Couriers.Where(p => !curPorts.Contains(p.PortName))
                    .ToArray(); // 移除的串口.
                string[] newPorts = curPorts.Except(Couriers.Select(p => p.PortName))
                    .ToArray(); // 新增的串口.
                // A courier with more than two faults, that is three or more, or a Disabled
                // courier that still holds devices, is re-initialized below.
                Courier[] faultCourier = Couriers.Where(p => p.FaultCnt > 2
                                                             || (p.PortState == PortStates.Disabled && p.Devices.Any()))
                    .ToArray(); // 出现错误或是非扫描状态,且包含设备的串口.
                Courier[] stateChangedCouriers = Couriers.Where(p => p.IsStatesChanged).ToArray();// 状态改变的串口,在非扫描状态中,在功能切换时可能会紊乱.

                if (removedCourier.Any() || newPorts.Any() || faultCourier.Any() || stateChangedCouriers.Any())
                {
                    #region 删除移除的串口,新增新加的串口.将错误的串口的状态设置为.为状态转换串口.进行重新初始化这些串口的数据.

                    lock (_couriers)
                    {
                        if (removedCourier.Any()) removedCourier.ToList().ForEach(p => { Couriers.Remove(p); });

                        // New couriers come from the one-argument constructor, without the in-use
                        // test that this class's constructor applies at start-up.
                        if (newPorts.Any()) newPorts.ToList().ForEach(s => { Couriers.Add(new Courier(s)); });
                    }

                    // Runs outside the lock, because Initialize acts on each courier rather than
                    // on the collection.
                    if (faultCourier.Any()) faultCourier.ToList().ForEach(c => c.Initialize());

                    // Only the flag is reset here. Bound views pick up the state change through
                    // the Couriers notification below.
                    if (stateChangedCouriers.Any()) stateChangedCouriers.ToList().ForEach(p => { p.IsStatesChanged = false; });

                    // Raised when any of the four lists is non-empty, so bound views refresh after
                    // adds, removals, re-initialization or a state change.
                    RaisePropertyChanged("Couriers");

                    #endregion
                }

                // Selection rule: a selection that is still Working is kept. Otherwise the first
                // Working courier in collection order is chosen, and with no Working courier the
                // selection is cleared. Each change of SelectedCourier rebuilds the tabs.
                Courier[] working = Couriers.Where(p => p.PortState == PortStates.Working).ToArray(); // 扫描到的串口.

                if (working.Any())
                {
                    if (_selectedCourier == null || !working.Contains(_selectedCourier))
                    {
                        SelectedCourier = working.FirstOrDefault();
                    }
                }
                else
                {
                    if (_selectedCourier != null)
                    {
                        SelectedCourier = null;
                    }
                }

                // A popup left open by the previous pass is closed first, so a write result stays
                // visible only until the next reconcile pass.
                if (_resultPopup.IsOpen)
                {
                    _resultPopup.Tag = string.Empty;
                    _resultPopup.IsOpen = false;
                }

                // Results are gathered from every courier and cleared even when WriteResultPopup
                // is off, so each result is reported at most once. For example, results "A" and
                // "B" give the tag "A" + NewLine + "B" + NewLine.
                Courier[] writeCouriers = Couriers.Where(p => !string.IsNullOrEmpty(p.WriteResult)).ToArray();
                if (writeCouriers.Any())
                {
                    var writeResults = string.Empty;
                    foreach (Courier courier in writeCouriers)
                    {
                        writeResults += courier.WriteResult + Environment.NewLine;
                        courier.WriteResult = string.Empty;
                    }

                    if (Settings.Default.WriteResultPopup)
                    {
                        _resultPopup.Tag = writeResults;
                        _resultPopup.IsOpen = true;
                    }
                }

                // Passes the open tab's device and the selected port name to the model converter
                // on every pass.
                if (_selectedItem?.Content is IModsView c)
                {
                    _modelConverter.Transport(c.Device, _selectedCourier?.PortName);
                }

                if (_selectedItem?.Content is IModsView)
                {
                    // Takes the first run of digits in the tab header. Nothing is published when
                    // the header has no digits or the selected courier has no device with that id.
                    if (int.TryParse(new Regex("\\d+").Match(_selectedItem?.Header.ToString()).Value, out var deviceId))
                    {
                        var dm = _selectedCourier?.Devices.FirstOrDefault(p => p.DeviceId == deviceId);
                        if (dm != null)
                        {
                            // Subscribers get the selected port name paired with the device model
                            // on every pass in which the open tab matches a device.
                            _ea.GetEvent<SendPortsObject>().Publish(new PortsObject(_selectedCourier.PortName, dm));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SetErr(ex, "WorkCompletedException");
                _logger.Info(ex.Message);
                _logger.Info(ex.StackTrace);
            }
            finally
            {
                _canReconcile = true;
            }
        }

        /// <summary>
        /// Raising SelectedCourier makes bindings re-read it without rebuilding the tabs. Closing
        /// the owned windows ends any dialog that was opened under the previous user.
        /// </summary>
        private void User_UserChanged(object sender, EventArgs e)
        {
            RaisePropertyChanged("SelectedCourier");
            foreach (Window window in _mainWindow.OwnedWindows)
            {
                window.Close();
            }
        }

        /// <summary>
        /// Creates one record per device of each Working courier that has devices, through the
        /// repository for the courier's DeviceType. Each device is cast to that type's model class,
        /// so a device of another class throws. A throw, including the one for None or an unlisted
        /// type, ends the pass: devices not yet reached are not saved that tick, and the error goes
        /// to SetErr.
        /// </summary>
        private void AutoSaveTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                var couriers = Couriers
                .Where(p => p.Devices.Any() && p.PortState == PortStates.Working)
                .ToList();
                foreach (Courier courier in couriers)
                {
                    foreach (DeviceModelBase d in courier.Devices)
                    {
                        // Each device is stamped just before its record is created, so the devices
                        // saved in one pass carry slightly different times.
                        d.RecordTime = DateTime.Now;
                        switch (courier.DeviceType)
                        {
                            case DeviceType.Ph1000:
                                _unit.Ph1000Repository.Create((Ph1000M)d);

                                break;
                            case DeviceType.Ep3300:
                                _unit.Ep3300Repository.Create((Ep3300M)d);

                                break;
                            case DeviceType.Ph5000:
                                _unit.Ph5000Repository.Create((Ph5000M)d);

                                break;
                            case DeviceType.Pc1800:
                                _unit.Pc1800Repository.Create((Pc1800M)d);

                                break;
                            case DeviceType.Ph1800:
                                _unit.Ph1800Repository.Create((Ph1800M)d);

                                break;
                            case DeviceType.Ep180010414:
                                _unit.Ep180010414Repository.Create((Ep180010414M)d);

                                break;
                            case DeviceType.Cdy10414:
                                _unit.Cdy10414Repository.Create((Cdy10414M)d);

                                break;
                            case DeviceType.Ep2000Pro:
                                _unit.Ep2000ProRepository.Create((Ep2000ProM)d);

                                break;
                            case DeviceType.Pv3500Pro:
                                _unit.Pv3500ProRepository.Create((Pv3500ProM)d);

                                break;
                            case DeviceType.Ep3300Tlv:
                                _unit.Ep3300TlvRepository.Create((Ep3300TlvM)d);

                                break;
                            case DeviceType.Pv2000PK:
                                _unit.Pv2000PKRepository.Create((Pv2000PkM)d);

                                break;
                            case DeviceType.Ph1100:
                                _unit.Ph1100Repository.Create((Ph1100M)d);

                                break;
                            case DeviceType.None:
                            default:
                                throw new ArgumentOutOfRangeException("c", "Automatic storage error, no corresponding machine options");
                        }
                    }
                }
                // Logged once per pass, after the loops, even when no courier qualified.
                _logger.Info("保存数据");
            }
            catch (Exception ex)
            {
                _logger.Info(ex.Message);
                _logger.Info(ex.StackTrace);

                SetErr(ex, "[AutoSaveTimer]");
            }
        }

        /// <summary>
        /// Main loop step on the UI thread. It reloads the communication parameters, re-evaluates
        /// the two guarded commands and refreshes InverterRun from the open tab. It then ages the
        /// error text and reconciles the ports. An exception in an early step skips the later steps
        /// for that tick.
        /// </summary>
        private void Timer_Tick(object sender, EventArgs e)
        {
            try
            {
                // Replaces the whole list, so a reader that reads CommParams afterwards sees the
                // new enable flags on its next scan.
                CommParams = _unit.CommParamsRepository.Retrieve().ToList();

                RaiseCommand();

                GetInverterState(_selectedItem);

                if (!string.IsNullOrEmpty(_err))
                {
                    // Example: for an error set before tick 1, the next two ticks count 1 and 2,
                    // and the third tick clears it, about three LoopInterval periods later. The
                    // count carries over between messages, so a message that replaces an earlier
                    // one can be cleared sooner.
                    _errTimerCount++;
                    if (_errTimerCount > 2)
                    {
                        _errTimerCount = 0;
                        Err = string.Empty;
                    }
                }
                // Skips the reconcile while a previous call has not finished; _canReconcile is
                // cleared for the duration of that call.
                if (_canReconcile)
                {
                    ReconcilePorts();
                }
            }
            catch (Exception ex)
            {
                _logger.Info(ex.Message);
                _logger.Info(ex.StackTrace);

                SetErr(ex, "[Timer.Tick]");
            }
        }

        /// <summary>
        /// Reacts to every settings change, not only to the two interval settings. It recomputes
        /// both intervals with the unit of the current mode.
        /// </summary>
        private void Default_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            _timer.Interval = TimeSpan.FromSeconds(Settings.Default.LoopInterval);
            _autoSaveTimer.Interval = TimeSpan.FromSeconds(_runMode ?
                      Settings.Default.AutoSaveInterval :
                    Settings.Default.AutoSaveInterval * 60);
        }

        /// <summary>
        /// In test mode, writes the location, the inner exception text and the stack trace to Err,
        /// or only the inner exception text when the location is empty. In user mode it leaves Err
        /// alone. Every call logs the exception as fatal, on top of the Info lines its callers
        /// write.
        /// </summary>
        private void SetErr(Exception e, string excLoc = "")
        {
            if (_runMode)
            {
                Err = string.IsNullOrEmpty(excLoc) ? Helper.GetInnerExcepetionInfo(e) :
                  excLoc + Environment.NewLine + Helper.GetInnerExcepetionInfo(e) + Environment.NewLine + e.StackTrace;
            }
            _logger.Fatal(e);
        }

        /// <summary>
        /// Re-runs CanDeviceSetting for both commands, so their buttons follow the selection and
        /// the command queue. RegistCommand must have created both commands first.
        /// </summary>
        private void RaiseCommand()
        {
            DeviceSettingCommand.RaiseCanExecuteChanged();
            Serial1800ActionCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Both commands share one guard, so they are enabled and disabled together.
        /// </summary>
        private void RegistCommand()
        {
            DeviceSettingCommand = new DelegateCommand<string>(DeviceSetting, CanDeviceSetting);
            Serial1800ActionCommand = new DelegateCommand<string>(Serial1800Action, CanDeviceSetting);
        }

        /// <summary>
        /// Rebuilds the main grid for the selected courier. It shows an EmptyView when there is no
        /// courier, no device or the courier is Disabled. Otherwise it builds a TabControl with one
        /// tab per device, whose view is chosen by the courier's DeviceType. The grid is cleared
        /// before the views are built, so a throw leaves it empty and goes to SetErr. A throw can
        /// come from an unlisted type or a device of another class.
        /// </summary>
        private void SelectedCourierChanged(Courier c)
        {
            try
            {
                if (_mainGrid != null)
                {
                    if (c == null || !c.Devices.Any() || c.PortState == PortStates.Disabled)
                    {
                        _mainGrid.Children.Clear();
                        var emptyView = new EmptyView();
                        _mainGrid.Children.Add(emptyView);
                    }
                    else
                    {
                        _mainGrid.Children.Clear();

                        var tabControl = new TabControl
                        {
                            Background = new SolidColorBrush(Colors.Transparent),
                        };

                        // Iterates _selectedCourier rather than c. The SelectedCourier setter
                        // stores the value first, so both refer to the same courier.
                        foreach (DeviceModelBase d in _selectedCourier.Devices)
                        {
                            // The header format "Id:{DeviceId}" is relied on elsewhere.
                            // ReconcilePorts, DeviceSetting and AutoTest take the
                            // first run of digits from it as the device id. For example, "Id:12"
                            // gives 12. Changing the format breaks those lookups.
                            var item = new TabItem
                            {
                                Header = $"Id:{d.DeviceId}"
                            };

                            // One DeviceType applies to every device of a courier, and each device
                            // is cast to that type's model class.
                            switch (_selectedCourier.DeviceType)
                            {
                                case DeviceType.None:
                                    item.Content = null;

                                    break;

                                case DeviceType.Ph1000:
                                    item.Content = new PH1000View
                                    {
                                        Device = (Ph1000M)d
                                    };

                                    break;

                                case DeviceType.Ep3300:
                                    item.Content = new Ep3300View
                                    {
                                        Device = (Ep3300M)d
                                    };

                                    break;

                                case DeviceType.Ph5000:
                                    item.Content = new PH5000View((Ph5000M)d)
                                    {
                                        Device = (Ph5000M)d
                                    };

                                    break;

                                case DeviceType.Pc1800:
                                    item.Content = new Pc1800View()
                                    {
                                        Device = (Pc1800M)d
                                    };
                                    break;

                                case DeviceType.Ph1800:
                                    item.Content = new Ph1800View
                                    {
                                        Device = (Ph1800M)d
                                    };

                                    break;
                                case DeviceType.Ep180010414:
                                    item.Content = new Ep180010414()
                                    {
                                        Device = (Ep180010414M)d
                                    };
                                    break;
                                case DeviceType.Cdy10414:
                                    item.Content = new Cdy10414View
                                    {
                                        Device = (Cdy10414M)d
                                    };
                                    break;

                                case DeviceType.Ep2000Pro:
                                    // Unlike the other cases, these four views get no Device from
                                    // this method.
                                    item.Content = new Ep2000ProView();

                                    break;

                                case DeviceType.Pv3500Pro:
                                    item.Content = new PV3500View();

                                    break;
                                case DeviceType.Ep3300Tlv:
                                    item.Content = new Ep3300TlvView();
                                    break;
                                case DeviceType.Pv2000PK:
                                    item.Content = new Pv2000PkView();
                                    break;
                                case DeviceType.Ph1100:
                                    item.Content = new PH1100View()
                                    {
                                        Device = (Ph1100M)d
                                    };
                                    break;
                                default:
                                    throw new ArgumentOutOfRangeException(nameof(c), "There is no matching models");
                            }

                            tabControl.Items.Add(item);
                        }

                        // The binding has no explicit source, so it resolves against the data
                        // context that the tab control inherits from the main grid.
                        // Selector.SelectedItem binds two-way by default, so picking a tab updates
                        // SelectedItem.
                        var binding = new Binding("SelectedItem");
                        BindingOperations.SetBinding(tabControl, Selector.SelectedItemProperty, binding);
                        _mainGrid.Children.Add(tabControl);
                    }
                }
                else
                {
                    throw new Exception("Main area is null.");
                }
            }
            catch (Exception ex)
            {
                _logger.Info(ex.Message);
                _logger.Info(ex.StackTrace);

                SetErr(ex, "[SelectedCourierChanged]");
            }
        }

        /// <summary>
        /// Empty; both Dispose paths call it.
        /// </summary>
        private void ReleaseUnmanagedResources()
        {
        }

        /// <summary>
        /// Disposing stops the timers and the port readers, and also disposes the injected
        /// UnitOfWork. The finalizer path releases nothing.
        /// </summary>
        private void Dispose(bool disposing)
        {
            ReleaseUnmanagedResources();
            if (disposing)
            {
                // The timers stop, and the settings handler is removed so that the static
                // Settings.Default no longer refers to this instance.
                _timer.Stop();
                _autoSaveTimer.Stop();
                Settings.Default.PropertyChanged -= Default_PropertyChanged;
                // _portTasks is static, so this cancels the reader of every courier in it,
                // including readers started by another instance.
                foreach (var cts in _portTasks.Values) cts.Cancel();
                _mainWorker?.Dispose();
                _unit?.Dispose();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // Suppresses the finalizer, whose path releases nothing.
            GC.SuppressFinalize(this);
        }

        ~ShellViewModule()
        {
            Dispose(false);
        }

        /// <summary>
        /// 连接设备,读取从设备返回的数据.
        /// </summary>
        /// <param name="c"></param>
        /// <param name="token"></param>
        private void ReadFromPort(Courier c, CancellationToken token)
        {
            try
            {
                // Stays empty until the first probe of a Cdy10414 courier. Later probes replace
                // it, and the Working branch reads with it for that type.
                List<InfoOfGetData> infoOfProbes = new List<InfoOfGetData>(); //仅做探测用

                // Lets the thread be told apart by port in a debugger.
                Thread.CurrentThread.Name = c.PortName;

                while (!token.IsCancellationRequested)
                {
                    // Scanning and Working are tested in turn within one pass. If Scan leaves the
                    // courier Working, the port is opened and read in that same pass.
                    if (c.PortState == PortStates.Scanning)
                    {
                        // Receives only the enabled parameter sets from the latest CommParams
                        // list.
                        _portCommService.Scan(c, CommParams.Where(p => p.Enable));

                        if (c.DeviceType == DeviceType.Cdy10414)
                        {
                            infoOfProbes = _portCommService.ProbeValidRange(c, _infoOfGetDatas);
                        }
                    }

                    if (c.PortState == PortStates.Working)
                    {
                        // The reader that owns the courier opens its port when needed. The 2000 ms
                        // timeouts are set after opening and bound each blocking read or write on
                        // the port.
                        if (!c.Port.IsOpen)
                        {
                            c.Port.Open();
                            c.Port.ReadTimeout = 2000;
                            c.Port.WriteTimeout = 2000;
                        }

                        // Pending writes go out before the read, so a queued command reaches the
                        // device before the next poll.
                        if (c.Commands.Any()) _portCommService.Write(c);

                        if (c.DeviceType == DeviceType.Cdy10414)
                        {
                            _portCommService.Read(c, infoOfProbes);
                        }
                        else
                        {
                            _portCommService.Read(c, _infoOfGetDatas);
                        }
                    }

                    // Paces each pass at about 50 ms plus the time spent in Scan, Write and Read.
                    Thread.Sleep(50);
                }
            }
            catch (Exception e)
            {
                // Any exception ends this reader. The port is closed here, and again in finally if
                // it is still open.
                if (c.Port != null && c.Port.IsOpen)
                {
                    c.Port.Close();
                }
                // The worker starts a new reader for a courier that has no entry.
                if (!token.IsCancellationRequested) _portTasks.TryRemove(c, out _);
                _logger.Info("线程连接端口数据异常");
                _logger.Info(e.Message);
                _logger.Info(e.StackTrace);
            }
            finally
            {
                // Also runs after a normal exit on cancellation, so a cancelled reader releases
                // its port.
                if (c.Port != null && c.Port.IsOpen)
                {
                    c.Port.Close();
                }
            }
        }

        /// <summary>
        /// Tests a port by opening and closing a fresh SerialPort. Any exception counts as in use,
        /// whether access is denied, an I/O error occurs or anything else fails. The constructor
        /// then marks that courier Disabled.
        /// </summary>
        private bool IsPortInUse(string portName)
        {
            try
            {
                using (var sp = new SerialPort(portName))
                {
                    sp.Open();
                    sp.Close();
                }

                return false;
            }
            catch (UnauthorizedAccessException ex)
            {
                _logger.Info(ex.Message);
                _logger.Info(ex.StackTrace);

                return true;
            }
            catch (IOException ex)
            {
                _logger.Info(ex.Message);
                _logger.Info(ex.StackTrace);

                return true;
            }
            catch (Exception ex)
            {
                _logger.Info(ex.Message);
                _logger.Info(ex.StackTrace);

                return true;
            }
        }

        #region 逆变器开关

        /// <summary>
        /// Three-state run flag for the open tab's device: true, false, or null when unknown or not
        /// applicable. GetInverterState rewrites it on every tick, so a value set through the
        /// setter lasts only until the next tick.
        /// </summary>
        public bool? InverterRun
        {
            get => _inverterRun;
            set
            {
                _inverterRun = value;
                RaisePropertyChanged("InverterRun");
            }
        }

        private bool? _inverterRun = null;

        /// <summary>
        /// Maps InverterRunStop of a Ph1000M, Ph1100M or Ph5000M in the open tab: 0 gives false, 1
        /// gives true and any other value gives null. Any other content, or no tab, also gives
        /// null. It writes the field directly and raises one notification per call.
        /// </summary>
        private void GetInverterState(TabItem selectedItem)
        {
            if (selectedItem?.Content is IModsView ph1000View && ph1000View.Device is Ph1000M ph1000M)
            {
                switch (ph1000M.InverterRunStop)
                {
                    case 0:
                        _inverterRun = false;
                        break;

                    case 1:
                        _inverterRun = true;
                        break;

                    default:
                        _inverterRun = null;
                        break;
                }
            }
            else if (selectedItem?.Content is IModsView ph1100View && ph1100View.Device is Ph1100M ph1100M)
            {
                switch (ph1100M.InverterRunStop)
                {
                    case 0:
                        _inverterRun = false;
                        break;

                    case 1:
                        _inverterRun = true;
                        break;

                    default:
                        _inverterRun = null;
                        break;
                }
            }
            else if (selectedItem?.Content is IModsView ph5000View && ph5000View.Device is Ph5000M ph5000M)
            {
                switch (ph5000M.InverterRunStop)
                {
                    case 0:
                        _inverterRun = false;
                        break;

                    case 1:
                        _inverterRun = true;
                        break;

                    default:
                        _inverterRun = null;
                        break;
                }
            }
            else
            {
                _inverterRun = null;
            }

            RaisePropertyChanged("InverterRun");
        }

        #endregion

        /// <summary>
        /// Handles the action buttons for Ep180010414, Ph1800 and Cdy10414 couriers. idx "1" opens
        /// the charger dialog (Ph1800 and Cdy10414 only) and "2" opens an inverter dialog. "3" and
        /// "4" build one write of 1 to address 20213 or 20214 for the open tab's device. Other
        /// types and idx values do nothing.
        /// </summary>
        private void Serial1800Action(string idx)
        {
            try
            {
                // Nothing happens without a selected courier and an open tab whose content is an
                // IModsView.
                if (_selectedCourier == null || _selectedItem == null || _selectedItem.Content is not IModsView) return;

                WriteData writeData = null;

                switch (_selectedCourier.DeviceType)
                {
                    case DeviceType.Ph1000:
                        break;

                    case DeviceType.Ph5000:
                        break;

                    case DeviceType.Ep180010414:
                        {
                            if (_selectedItem.Content is IModsView mv)
                                switch (idx)
                                {
                                    case "2":
                                        {
                                            var serial1800Inverter = new Serial1800Inverter()
                                            {
                                                DataContext = new Serial1800InverterVm(_selectedCourier, mv.Device, Ph1800M.AffectAddress),
                                                Owner = _mainWindow
                                            };
                                            serial1800Inverter.ShowDialog();
                                        }
                                        break;

                                    case "3":
                                        {
                                            // The id is cast to byte, which keeps only its low 8
                                            // bits, so an id of 300 would become 44.
                                            writeData = new WriteData((byte)mv.Device.DeviceId, 20213, 1);
                                        }
                                        break;

                                    case "4":
                                        {
                                            writeData = new WriteData((byte)mv.Device.DeviceId, 20214, 1);
                                        }
                                        break;
                                }
                            break;
                        }
                    case DeviceType.Ph1800:
                        {
                            if (_selectedItem.Content is IModsView mv)
                                switch (idx)
                                {
                                    case "1":
                                        {
                                            var ph1800Charger = new Ph1800Charger
                                            {
                                                DataContext = new CommonWriteVm(_selectedCourier, mv.Device, Ph1800M.AffectAddress),
                                                Owner = _mainWindow
                                            };
                                            ph1800Charger.ShowDialog();
                                        }
                                        break;

                                    case "2":
                                        {
                                            var ph1800Inverter = new Ph1800Inverter()
                                            {
                                                DataContext = new Ph1800InverterVm(_selectedCourier, mv.Device, Ph1800M.AffectAddress),
                                                Owner = _mainWindow
                                            };
                                            ph1800Inverter.ShowDialog();
                                        }
                                        break;

                                    case "3":
                                        {
                                            writeData = new WriteData((byte)mv.Device.DeviceId, 20213, 1);
                                        }
                                        break;

                                    case "4":
                                        {
                                            writeData = new WriteData((byte)mv.Device.DeviceId, 20214, 1);
                                        }
                                        break;
                                }
                            break;
                        }
                    // Same actions as Ph1800, except that "2" opens the Serial1800Inverter dialog
                    // also used for Ep180010414.
                    case DeviceType.Cdy10414:
                        {
                            if (_selectedItem.Content is IModsView)
                                switch (idx)
                                {
                                    case "1":
                                        {
                                            var ph1800Charger = new Ph1800Charger();
                                            CommonWriteVm viewmodel = new CommonWriteVm(_selectedCourier, ((IModsView)_selectedItem.Content).Device, Ph1800M.AffectAddress);
                                            ph1800Charger.DataContext = viewmodel;
                                            ph1800Charger.Owner = _mainWindow;
                                            ph1800Charger.ShowDialog();
                                        }
                                        break;

                                    case "2":
                                        {
                                            var serial1800Inverter = new Serial1800Inverter()
                                            {
                                                DataContext = new Serial1800InverterVm(_selectedCourier, ((IModsView)_selectedItem.Content).Device, Ph1800M.AffectAddress),
                                                Owner = _mainWindow
                                            };
                                            serial1800Inverter.ShowDialog();
                                        }
                                        break;

                                    case "3":
                                        {
                                            writeData = new WriteData((byte)((IModsView)_selectedItem.Content).Device.DeviceId, 20213, 1);
                                        }
                                        break;

                                    case "4":
                                        {
                                            writeData = new WriteData((byte)((IModsView)_selectedItem.Content).Device.DeviceId, 20214, 1);
                                        }
                                        break;
                                }
                            break;
                        }
                    default:
                        break;
                }

                if (writeData != null)
                {
                    // Published as SendCommandToStorage for the selected port. A subscriber such
                    // as the one in the constructor enqueues it on the courier with that port
                    // name, and that courier's reader sends it before its next read.
                    ContainerLocator.Current.Resolve<IEventAggregator>().GetEvent<SendCommandToStorage>()
                              .Publish(new KeyValuePair<string, List<WriteData>>(_selectedCourier.PortName, new List<WriteData> { writeData }));
                }
            }
            catch (Exception ex)
            {
                _logger.Info(ex.Message);
                _logger.Info(ex.StackTrace);

                // Sets Err directly, so this error shows in user mode too, unlike errors passed to
                // SetErr.
                Err = Helper.GetInnerExcepetionInfo(ex);
            }
            finally
            {
                // Re-evaluates the guards after every action, whether or not a write was queued.
                RaiseCommand();
            }
        }

        /// <summary>
        /// Enabled only when a courier is selected and its command queue is empty. A new setting
        /// therefore cannot be issued while earlier writes still wait for the reader. The argument
        /// is ignored.
        /// </summary>
        private bool CanDeviceSetting(string arg)
        {
            return _selectedCourier is not null && !_selectedCourier.Commands.Any();
        }

        /// <summary>
        /// Opens the setting dialog, or queues the command, that settingRank selects for the open
        /// tab's device, by the selected courier's DeviceType. A non-numeric rank, or a rank the
        /// type has no case for, does nothing. Cdy10414, Pv3500Pro and unlisted types throw. That
        /// throw, and any cast or null failure from a missing tab, is caught and sent to SetErr.
        /// </summary>
        private void DeviceSetting(string settingRank)
        {
            try
            {
                if (int.TryParse(settingRank, out var rank))
                {
                    var regex = new Regex(@"\d+");
                    // Only the Ep2000Pro, Ep3300Tlv and Pv2000PK cases use this match. The other
                    // cases find the device through the open tab's Device.DeviceId.
                    Match match = regex.Match(_selectedItem?.Header?.ToString() ?? string.Empty);
                    WriteData writeData = null;
                    // Throws when no courier is selected; CanDeviceSetting keeps the command
                    // disabled in that state.
                    var deviceType = _selectedCourier.DeviceType;
                    switch (deviceType)
                    {
                        case DeviceType.None:
                            break;

                        case DeviceType.Ph1800:
                            break;

                        case DeviceType.Ep180010414:
                            break;

                        case DeviceType.Ph1000:
                            {
                                // The as cast gives null when the matching device is not a
                                // Ph1000M. The dialogs then get a null model, and rank 4 queues
                                // nothing.
                                Ph1000M ph1000M = _selectedCourier.Devices.FirstOrDefault(p => p.DeviceId == ((IModsView)_selectedItem.Content).Device.DeviceId) as Ph1000M;
                                switch (rank)
                                {
                                    case 1:
                                        var p1 = new Ph1000Rank1View()
                                        {
                                            DataContext = new Ph1000Rank1Vm(ph1000M, 5, 5, null, Ph1000M.AffectAddress, _selectedCourier.PortName),
                                            Title = $"{DeviceType.Ph1000} primary setting",
                                            Owner = _mainWindow
                                        };
                                        p1.ShowDialog();
                                        break;

                                    case 2:
                                        var vm2 = new Ph1000Rank2Vm(ph1000M, 5, 5, null, Ph1000M.AffectAddress, _selectedCourier.PortName);
                                        var p2 = new Ph1000Rank2View()
                                        {
                                            DataContext = vm2,
                                            Title = $"{DeviceType.Ph1000} advance setting",
                                            Owner = _mainWindow
                                        };
                                        p2.ShowDialog();
                                        break;

                                    case 3:
                                        var vm3 = new Ph1000Rank3Vm(ph1000M, 5, 5, null, Ph1000M.AffectAddress, _selectedCourier.PortName);
                                        var p3 = new Ph1000Rank3View()
                                        {
                                            DataContext = vm3,
                                            Title = $"{DeviceType.Ph1000} expert setting",
                                            Owner = _mainWindow
                                        };
                                        p3.ShowDialog();
                                        break;

                                    case 4:
                                        // Rank 4 toggles the run state. A device reported running
                                        // (1) gets a write of 0 to address 20211, and one reported
                                        // stopped (0) gets 1. Any other value queues nothing. Only
                                        // one branch can match, because nothing changes
                                        // InverterRunStop between the two tests. The write goes
                                        // straight into the selected courier's queue and bypasses
                                        // SendCommandToStorage.
                                        if (ph1000M?.InverterRunStop == 1)
                                        {
                                            _selectedCourier.Commands.Enqueue(new WriteData((byte)ph1000M.DeviceId, 20211, 0));
                                        }
                                        if (ph1000M?.InverterRunStop == 0)
                                        {
                                            _selectedCourier.Commands.Enqueue(new WriteData((byte)ph1000M.DeviceId, 20211, 1));
                                        }

                                        break;

                                    case 5:
                                        var vm5 = new Ph1000BatterySettingVm(ph1000M, 5, 5, null, Ph1000M.AffectAddress, _selectedCourier.PortName);
                                        var p5 = new GeneralView.Views.WriteSub.Ph1000BatterySetting()
                                        {
                                            DataContext = vm5,
                                            Title = $"{DeviceType.Ph1000} battery setting",
                                            Owner = _mainWindow
                                        };
                                        p5.ShowDialog();
                                        break;
                                }

                                break;
                            }
                        case DeviceType.Ph1100:
                            {
                                // Ph1100 dialogs get the device id for both numeric arguments and
                                // RegisterAddressWR as the address set, instead of the fixed
                                // numbers the other types pass.
                                Ph1100M ph1100M = _selectedCourier.Devices.FirstOrDefault(p => p.DeviceId == ((IModsView)_selectedItem.Content).Device.DeviceId) as Ph1100M;

                                switch (rank)
                                {
                                    case 1:
                                        var p1 = new Ph1100Rank1View()
                                        {
                                            DataContext = new Ph1100Rank1Vm(ph1100M, ph1100M.DeviceId, ph1100M.DeviceId, null, Ph1100M.RegisterAddressWR, _selectedCourier.PortName),
                                            Title = $"{DeviceType.Ph1100} enable setting",
                                            Owner = _mainWindow
                                        };
                                        p1.ShowDialog();
                                        break;

                                    case 2:
                                        var vm2 = new Ph1100Rank2Vm(ph1100M, ph1100M.DeviceId, ph1100M.DeviceId, null, Ph1100M.RegisterAddressWR, _selectedCourier.PortName);
                                        var p2 = new Ph1100Rank2View()
                                        {
                                            DataContext = vm2,
                                            Title = $"{DeviceType.Ph1100} inverter setting",
                                            Owner = _mainWindow
                                        };
                                        p2.ShowDialog();
                                        break;

                                    case 7:
                                        var vm3 = new Ph1100Rank3Vm(ph1100M, ph1100M.DeviceId, ph1100M.DeviceId, null, Ph1100M.RegisterAddressWR, _selectedCourier.PortName);
                                        var p3 = new Ph1100Rank3View()
                                        {
                                            DataContext = vm3,
                                            Device = ph1100M,
                                            Title = $"{DeviceType.Ph1100} calibration setting",
                                            Owner = _mainWindow
                                        };
                                        p3.ShowDialog();
                                        break;

                                    case 8:
                                        // The upgrade view gets the device's own courier field,
                                        // not the selected courier.
                                        var p4 = new Ph1100UpgradingView(ph1100M.courier)
                                        {
                                            Device = ph1100M,
                                            Title = $"{DeviceType.Ph1100} Upgrading",
                                            Owner = _mainWindow
                                        };
                                        p4.ShowDialog();
                                        break;

                                    case 4:
                                        if (ph1100M?.InverterRunStop == 1)
                                        {
                                            _selectedCourier.Commands.Enqueue(new WriteData((byte)ph1100M.DeviceId, 20211, 0));
                                        }

                                        if (ph1100M?.InverterRunStop == 0)
                                        {
                                            _selectedCourier.Commands.Enqueue(new WriteData((byte)ph1100M.DeviceId, 20211, 1));
                                        }
                                        break;

                                    case 5:
                                        var vm6 = new Ph1100BatterySettingVm(ph1100M, ph1100M.DeviceId, ph1100M.DeviceId, null, Ph1100M.RegisterAddressWR, _selectedCourier.PortName);
                                        var p6 = new GeneralView.Views.WriteSub.Ph1100BatterySetting(vm6.AddressValue)
                                        {
                                            DataContext = vm6,
                                            Title = $"{DeviceType.Ph1100} battery setting",
                                            Owner = _mainWindow
                                        };
                                        p6.ShowDialog();
                                        break;

                                    case 6:
                                        var vm1 = new Ph1100ChartVm(ph1100M);
                                        var w1 = new GeneralView.Views.charts.Ph1100Chart()
                                        {
                                            DataContext = vm1,
                                            Title = $"{DeviceType.Ph1100} IV Curve",
                                            Owner = _mainWindow
                                        };
                                        w1.ShowDialog();
                                        break;
                                }

                                break;
                            }

                        case DeviceType.Ep3300:
                            {
                                // Ep3300 has ranks 1 and 3 only; any other rank does nothing.
                                Ep3300M ep3300M = _selectedCourier.Devices.FirstOrDefault(p => p.DeviceId == ((IModsView)_selectedItem.Content).Device.DeviceId) as Ep3300M;

                                switch (rank)
                                {
                                    case 1:
                                        var ep3300VmR1 = new Ep3300Rank1Vm(ep3300M, 10, 10, null, Ep3300M.AffectAddress, _selectedCourier.PortName);
                                        var p1 = new Ep3300Rank1View()
                                        {
                                            DataContext = ep3300VmR1,
                                            Title = $"{DeviceType.Ep3300} primary setting",
                                            Owner = _mainWindow
                                        };
                                        p1.ShowDialog();
                                        break;

                                    case 3:
                                        var ep3300VmR3 = new Ep3300Rank3Vm(ep3300M, 10, 10, null, Ep3300M.AffectAddress, _selectedCourier.PortName);
                                        var p3 = new Ep3300Rank3View()
                                        {
                                            DataContext = ep3300VmR3,
                                            Title = $"{DeviceType.Ep3300} expert setting",
                                            Owner = _mainWindow
                                        };
                                        p3.ShowDialog();
                                        break;
                                }

                                break;
                            }

                        case DeviceType.Ph5000:
                            {
                                // This direct cast throws when the device is not a Ph5000M, where
                                // the as casts above yield null. A missing device still gives
                                // null.
                                Ph5000M ph5000M = (Ph5000M)_selectedCourier.Devices.FirstOrDefault(p => p.DeviceId == ((IModsView)_selectedItem.Content).Device.DeviceId);

                                switch (rank)
                                {
                                    case 1:
                                        var vm1 = new Ph5000Rank1Vm(ph5000M, 1, 6, null, Ph5000M.AffectAddress, _selectedCourier.PortName);
                                        var p1 = new Ph5000Rank1View()
                                        {
                                            DataContext = vm1,
                                            Title = $"{DeviceType.Ph5000} primary setting",
                                            Owner = _mainWindow
                                        };
                                        p1.ShowDialog();
                                        break;

                                    case 2:
                                        var vm2 = new Ph5000Rank2Vm(ph5000M, 1, 6, null, Ph5000M.AffectAddress, _selectedCourier.PortName);
                                        var p2 = new Ph5000Rank2View()
                                        {
                                            DataContext = vm2,
                                            Title = $"{DeviceType.Ph5000} advance setting",
                                            Owner = _mainWindow
                                        };
                                        p2.ShowDialog();
                                        break;

                                    case 3:
                                        var vm3 = new Ph5000Rank3Vm(ph5000M, 1, 6, null, Ph5000M.AffectAddress, _selectedCourier.PortName);
                                        var p3 = new Ph5000Rank3View()
                                        {
                                            DataContext = vm3,
                                            Title = $"{DeviceType.Ph5000} expert setting",
                                            Owner = _mainWindow
                                        };
                                        p3.ShowDialog();
                                        break;

                                    case 4:
                                        // The same run-state toggle on address 20211 as for
                                        // Ph1000.
                                        if (ph5000M?.InverterRunStop == 1)
                                        {
                                            _selectedCourier.Commands.Enqueue(new WriteData((byte)ph5000M.DeviceId, 20211, 0));
                                        }

                                        if (ph5000M?.InverterRunStop == 0)
                                        {
                                            _selectedCourier.Commands.Enqueue(new WriteData((byte)ph5000M.DeviceId, 20211, 1));
                                        }

                                        break;

                                    case 7:
                                        var vm5 = new Ph5000Rank4Vm(ph5000M, 1, 6, null, Ph5000M.AffectAddress, _selectedCourier.PortName);
                                        var p5 = new Ph5000Rank4View(ph5000M)
                                        {
                                            DataContext = vm5,
                                            Device = ph5000M,
                                            Title = $"{DeviceType.Ph5000} calibration setting",
                                            Owner = _mainWindow
                                        };
                                        p5.ShowDialog();
                                        break;
                                }

                                break;
                            }

                        case DeviceType.Pc1800:
                            {
                                // Pc1800 view models get AffectAddressArr in the fourth position
                                // and null in the fifth, the reverse of the order the other types
                                // use.
                                Pc1800M pc1800M = (Pc1800M)_selectedCourier.Devices.FirstOrDefault(p => p.DeviceId == ((IModsView)_selectedItem.Content).Device.DeviceId);
                                switch (rank)
                                {
                                    case 1:
                                        var viewmodel = new Pc1800Rank1Vm(pc1800M, 1, 5, Domin.Entities.Pc1800M.AffectAddressArr, null, _selectedCourier.PortName);
                                        var p1 = new Pc1800Ran1View()
                                        {
                                            DataContext = viewmodel,
                                            Owner = _mainWindow,
                                            Title = $"{DeviceType.Pc1800} primary setting.Device id {pc1800M?.DeviceId}"
                                        };
                                        p1.ShowDialog();
                                        break;

                                    case 3:
                                        var viewmodel1 = new Pc1800Rank3Vm(pc1800M, 1, 5, Domin.Entities.Pc1800M.AffectAddressArr, null, _selectedCourier.PortName);
                                        var p2 = new Pc1800Rank3View()
                                        {
                                            DataContext = viewmodel1,
                                            Owner = _mainWindow,
                                            Title = $"{DeviceType.Pc1800} expert setting.Device id {pc1800M?.DeviceId}"
                                        };
                                        p2.ShowDialog();
                                        break;
                                }
                                break;
                            }

                        case DeviceType.Ep2000Pro:
                            {
                                // The device id comes from the tab header. With no digits, nothing
                                // is opened or written.
                                if (int.TryParse(match.Value, out var deviceId))
                                {
                                    // Ranks 4, 5 and 6 write the single value 1 to address 32000,
                                    // 32001 or 32002 in that order.
                                    var values = new ushort[] { 1 };
                                    switch (rank)
                                    {
                                        case 1:
                                            var epro = new Ep2000ProRank1View()
                                            {
                                                Owner = _mainWindow
                                            };
                                            epro.ShowDialog();
                                            break;

                                        case 4:
                                            writeData = new WriteData((byte)deviceId, 32000, 0, values);
                                            break;

                                        case 5:
                                            writeData = new WriteData((byte)deviceId, 32001, 0, values);
                                            break;

                                        case 6:
                                            writeData = new WriteData((byte)deviceId, 32002, 0, values);
                                            break;
                                    }
                                }

                                if (writeData != null)
                                {
                                    // Unlike the run-state toggles, this write is published and
                                    // reaches the queue through a SendCommandToStorage subscriber.
                                    _ea.GetEvent<SendCommandToStorage>()
                                        .Publish(new KeyValuePair<string, List<WriteData>>(_selectedCourier.PortName, new List<WriteData> { writeData }));
                                }

                                break;
                            }

                        case DeviceType.Ep3300Tlv:
                            {
                                if (int.TryParse(match.Value, out var id))
                                {
                                    // The Ep3300Tlv and Pv2000PK dialogs are opened with only an
                                    // owner. This method passes them no device or data context.
                                    switch (rank)
                                    {
                                        case 1:
                                            var ep3300TlvRank1View = new Ep3300TlvRank1View
                                            {
                                                Owner = _mainWindow
                                            };
                                            ep3300TlvRank1View.ShowDialog();
                                            break;

                                        case 3:
                                            var ep3300TlvRank3View = new Ep3300TlvRank3View
                                            {
                                                Owner = _mainWindow
                                            };
                                            ep3300TlvRank3View.ShowDialog();
                                            break;
                                    }
                                }

                                break;
                            }
                        case DeviceType.Pv2000PK:
                            {
                                if (int.TryParse(match.Value, out var id))
                                {
                                    switch (rank)
                                    {
                                        // Ranks 4 to 6 are accepted for Pv2000PK but do nothing.
                                        case 4:
                                            break;

                                        case 5:
                                            break;

                                        case 6:
                                            break;

                                        case 1:
                                            var pv2000Pk1 = new Pv2000PKRank1()
                                            {
                                                Owner = _mainWindow
                                            };
                                            pv2000Pk1.ShowDialog();

                                            break;
                                        case 3:
                                            var pv2000Pk3 = new Pv2000PKRank3()
                                            {
                                                Owner = _mainWindow
                                            };
                                            pv2000Pk3.ShowDialog();
                                            break;
                                    }
                                }

                                break;
                            }
                        default:
                            throw new Exception($"{_selectedCourier.DeviceType} NotImplemented {rank} level command. ");
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Info(ex.Message);
                _logger.Info(ex.StackTrace);

                SetErr(ex, "[DeviceSetting]");
            }
            finally
            {
                RaiseCommand();
            }
        }

        /// <summary>
        /// Opens a modal view of the stored records for the chosen type, sized like the main
        /// window. With a courier selected, records that its current Devices contains are left out,
        /// by the model classes' own equality. Ph1100 always lists every record. Ph1000 and Ph1100
        /// also pass "SerialNumber" to the view model. Null, None and unlisted types open nothing.
        /// </summary>
        private void ShowData(DeviceType? dt)
        {
            Window w = null;
            if (dt is null) return;
            switch (dt)
            {
                case DeviceType.None:
                    break;

                case DeviceType.Ph1000:
                    w = new Window
                    {
                        WindowStartupLocation = WindowStartupLocation.CenterOwner,
                        Owner = _mainWindow,
                        Content = new DataView()
                        {
                            DataContext = new DataViewModel<Ph1000M>(_selectedCourier == null ? _unit.Ph1000Repository.Retrieve() :
                              _unit.Ph1000Repository.Retrieve().Where(p => !(_selectedCourier.Devices.Contains(p))), "SerialNumber")
                        },
                        Title = $"{DeviceType.Ph1000} Data View"
                    };

                    break;

                case DeviceType.Ph5000:
                    w = new Window
                    {
                        WindowStartupLocation = WindowStartupLocation.CenterOwner,
                        Owner = _mainWindow,
                        Content = new DataView()
                        {
                            DataContext = new DataViewModel<Ph5000M>(_selectedCourier == null ? _unit.Ph5000Repository.Retrieve() :
                            _unit.Ph5000Repository.Retrieve().Where(p => !(_selectedCourier.Devices.Contains(p))))
                        },
                        Title = $"{DeviceType.Ph5000} Data View"
                    };

                    break;

                case DeviceType.Ph1100:
                    w = new Window
                    {
                        WindowStartupLocation = WindowStartupLocation.CenterOwner,
                        Owner = _mainWindow,
                        Content = new DataView()
                        {
                            DataContext = new DataViewModel<Ph1100M>(_unit.Ph1100Repository.Retrieve(), "SerialNumber")
                        },
                        Title = $"{DeviceType.Ph1100} Data View"
                    };
                    break;
                case DeviceType.Pc1800:
                    w = new Window
                    {
                        WindowStartupLocation = WindowStartupLocation.CenterOwner,
                        Owner = _mainWindow,
                        Content = new DataView()
                        {
                            DataContext = new DataViewModel<Pc1800M>(_selectedCourier == null ? _unit.Pc1800Repository.Retrieve() :
                            _unit.Pc1800Repository.Retrieve().Where(p => !(_selectedCourier.Devices.Contains(p))))
                        },
                        Title = $"{DeviceType.Pc1800} Data View"
                    };

                    break;

                case DeviceType.Ph1800:
                    w = new Window
                    {
                        WindowStartupLocation = WindowStartupLocation.CenterOwner,
                        Owner = _mainWindow,
                        Content = new DataView()
                        {
                            DataContext = new DataViewModel<Ph1800M>(_selectedCourier == null ? _unit.Ph1800Repository.Retrieve() :
                            _unit.Ph1800Repository.Retrieve().Where(p => !(_selectedCourier.Devices.Contains(p))))
                        },
                        Title = $"{DeviceType.Ph1800} Data View"
                    };

                    break;

                case DeviceType.Ep180010414:
                    w = new Window
                    {
                        WindowStartupLocation = WindowStartupLocation.CenterOwner,
                        Owner = _mainWindow,
                        Content = new DataView()
                        {
                            DataContext = new DataViewModel<Ep180010414M>(_selectedCourier == null ? _unit.Ep180010414Repository.Retrieve() :
                            _unit.Ep180010414Repository.Retrieve().Where(p => !(_selectedCourier.Devices.Contains(p))))
                        },
                        Title = $"{DeviceType.Ep180010414} Data View"
                    };
                    break;

                case DeviceType.Cdy10414:
                    w = new Window
                    {
                        WindowStartupLocation = WindowStartupLocation.CenterOwner,
                        Owner = _mainWindow,
                        Content = new DataView()
                        {
                            DataContext = new DataViewModel<Cdy10414M>(_selectedCourier == null ? _unit.Cdy10414Repository.Retrieve() :
                            _unit.Cdy10414Repository.Retrieve().Where(p => !(_selectedCourier.Devices.Contains(p))))
                        },
                        Title = $"{DeviceType.Cdy10414} Data View"
                    };
                    break;

                case DeviceType.Ep3300:
                    w = new Window
                    {
                        WindowStartupLocation = WindowStartupLocation.CenterOwner,
                        Owner = _mainWindow,
                        Content = new DataView()
                        {
                            DataContext = new DataViewModel<Ep3300M>(_selectedCourier == null ? _unit.Ep3300Repository.Retrieve() :
                            _unit.Ep3300Repository.Retrieve().Where(p => !(_selectedCourier.Devices.Contains(p))))
                        },
                        Title = $"{DeviceType.Ep3300} Data View"
                    };
                    break;
                case DeviceType.Ep3300Tlv:
                    w = new Window
                    {
                        WindowStartupLocation = WindowStartupLocation.CenterOwner,
                        Owner = _mainWindow,
                        Content = new DataView()
                        {
                            DataContext = new DataViewModel<Ep3300TlvM>(_selectedCourier == null ? _unit.Ep3300TlvRepository.Retrieve() :
                            _unit.Ep3300TlvRepository.Retrieve().Where(p => !(_selectedCourier.Devices.Contains(p))))
                        },
                        Title = $"{DeviceType.Ep3300Tlv} Data View"
                    };
                    break;
                case DeviceType.Ep2000Pro:
                    w = new Window
                    {
                        WindowStartupLocation = WindowStartupLocation.CenterOwner,
                        Owner = _mainWindow,
                        Content = new DataView()
                        {
                            DataContext = new DataViewModel<Ep2000ProM>(_selectedCourier == null ? _unit.Ep2000ProRepository.Retrieve() :
                            _unit.Ep2000ProRepository.Retrieve().Where(p => !(_selectedCourier.Devices.Contains(p))))
                        },
                        Title = $"{DeviceType.Ep2000Pro} Data View"
                    };
                    break;
                case DeviceType.Pv3500Pro:
                    w = new Window
                    {
                        WindowStartupLocation = WindowStartupLocation.CenterOwner,
                        Owner = _mainWindow,
                        Content = new DataView()
                        {
                            DataContext = new DataViewModel<Pv3500ProM>(_selectedCourier == null ? _unit.Pv3500ProRepository.Retrieve() :
                            _unit.Pv3500ProRepository.Retrieve().Where(p => !(_selectedCourier.Devices.Contains(p))))
                        },
                        Title = $"{DeviceType.Pv3500Pro} Data View"
                    };
                    break;
                case DeviceType.Pv2000PK:
                    w = new Window
                    {
                        WindowStartupLocation = WindowStartupLocation.CenterOwner,
                        Owner = _mainWindow,
                        Content = new DataView()
                        {
                            DataContext = new DataViewModel<Pv2000PkM>(_selectedCourier == null ? _unit.Pv2000PKRepository.Retrieve() :
                            _unit.Pv2000PKRepository.Retrieve().Where(p => !(_selectedCourier.Devices.Contains(p))))
                        },
                        Title = $"{DeviceType.Pv2000PK} Data View"
                    };
                    break;
                default:
                    break;
            }

            // The size is copied only when both windows exist. _mainWindow stays null until
            // SetUsedControl runs.
            if (w != null && _mainWindow != null)
            {
                w.Width = _mainWindow.Width;
                w.Height = _mainWindow.Height;
            }
            // The null-conditional call skips the types that built no window.
            w?.ShowDialog();
        }

        /// <summary>
        /// Acts as a toggle. When the current user's Id is not 1, it sets the fixed account passed
        /// here. When it is 1, it opens the login dialog with a LoginVm built from 2. The button
        /// text then follows whichever user is current afterwards.
        /// </summary>
        private void Log()
        {
            if (_user.GetCurrentUser().Id != 1)
            {
                _user.SetCurrentUser("User", "user");
            }
            else
            {
                var vm = new LoginVm(2);
                var loginDialog = new LoginView() { DataContext = vm, Owner = _mainWindow };

                loginDialog.ShowDialog();
            }
            LogBtnText = _user.GetCurrentUser().Id == 1 ? "Login" : "Logout";
        }

        /// <summary>
        /// Opens the Ph1000 auto-test dialog for the selected port and the device id in the open
        /// tab's header. The model converter's trigger is set to AutoTest_Ph1000_Run while it runs.
        /// The finally block resets the trigger to None on every exit, including the early return
        /// and a header without digits.
        /// </summary>
        private void AutoTest()
        {
            try
            {
                if (_selectedCourier == null || _selectedItem == null) return;

                var regex = new Regex(@"\d+");
                Match match = regex.Match(_selectedItem.Header.ToString());

                if (int.TryParse(match.Value, out var id))
                {
                    _modelConverter.SetTriggersValue(ModelConvertTrigger.AutoTest_Ph1000_Run);

                    var ph1000AutoTestView = new Ph1000AutoTestView();
                    var viewModel = new Ph1000AutoTestViewModel(_selectedCourier?.PortName, id);
                    ph1000AutoTestView.DataContext = viewModel;
                    ph1000AutoTestView.Owner = _mainWindow;
                    ph1000AutoTestView.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                _logger.Info(ex.Message);
                _logger.Info(ex.StackTrace);

                SetErr(ex, "Ph1000_AutoTest");
            }
            finally
            {
                _modelConverter.SetTriggersValue(ModelConvertTrigger.None);
            }
        }

        #region SetAppParams();SetCommunationParams();ShowThemeSelecter();ShowAbout()

        /// <summary>
        /// Opened without an owner, unlike most dialogs here.
        /// </summary>
        private void SetAppParams()
        {
            try
            {
                AppParamsSet appParamsSet = new AppParamsSet();
                appParamsSet.ShowDialog();
            }
            catch (Exception e)
            {
                _logger.Info(e.Message);
                _logger.Info(e.StackTrace);

                SetErr(e, "SetAppParams:");
            }
        }

        private void SetCommunationParams()
        {
            ComParmsSetttingView CommunationParamsSetWindow = new ComParmsSetttingView();
            CommunationParamsSetWindow.ShowDialog();
        }

        /// <summary>
        /// The same ThemeSwitcher instance is kept in _themeWindow and shown again on later calls.
        /// </summary>
        private void ShowThemeSelecter()
        {
            if (_themeWindow != null)
            {
                _themeWindow.ShowDialog();
            }
            else
            {
                ThemeSwitcherVm viewModel = new ThemeSwitcherVm();
                ThemeSwitcher sw = new ThemeSwitcher()
                {
                    DataContext = viewModel,
                    Owner = _mainWindow
                };
                _themeWindow = sw;
                sw.ShowDialog();
            }
        }

        /// <summary>
        /// Its owner is Application.Current.MainWindow, not the window passed to SetUsedControl.
        /// </summary>
        private void ShowAbout()
        {
            Window currentWindow = Application.Current.MainWindow;
            Window about = new GeneralView.Views.About();
            about.Owner = currentWindow;
            about.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            about.ShowDialog();
        }

        /// <summary>
        /// Opens a PDF from a Pdf folder under the application base directory: a file of its own
        /// for Ep3300 and Ph1800, otherwise the general introduction. A failure sets Err directly,
        /// so it is visible in any mode.
        /// </summary>
        private void ShowInstructions()
        {
            try
            {
                string pdfPath = string.Empty;
                if (_selectedCourier is not null)
                {
                    switch (_selectedCourier.DeviceType)
                    {
                        case DeviceType.None:
                        case DeviceType.Ph1000:
                            break;
                        case DeviceType.Ep3300:
                            pdfPath = Path.Combine(AppContext.BaseDirectory, "Pdf", "EP3300Direction.pdf");
                            break;
                        case DeviceType.Ph1800:
                            pdfPath = Path.Combine(AppContext.BaseDirectory, "Pdf", "Ph1800.pdf");
                            break;
                        default:
                            break;
                    }
                }

                // Covers no selection, None, Ph1000 and every type without a file of its own.
                if (string.IsNullOrEmpty(pdfPath))
                {
                    pdfPath = Path.Combine(AppContext.BaseDirectory, "Pdf", "SolarPowerMonitor introduction.pdf");
                }
                // Shell execution lets the system open the PDF with its registered handler rather
                // than run it as a program.
                Process.Start(new ProcessStartInfo(pdfPath) { UseShellExecute = true });
            }
            catch (Exception e)
            {
                _logger.Info(e.Message);
                _logger.Info(e.StackTrace);

                Err = Helper.GetInnerExcepetionInfo(e);
            }
        }

        #endregion SetAppParams();SetCommunationParams();ShowThemeSelecter();ShowAbout()
    }
}
