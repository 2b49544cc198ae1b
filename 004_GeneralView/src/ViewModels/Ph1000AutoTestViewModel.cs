/*
 * Runs a grid voltage and frequency limit test on one device and records its results. Each
 * SentPh1000TestMod event for the configured device id refreshes the Ph1000 snapshot and records
 * serial number and software version once. It turns a finished step into a result appended to
 * Results and updates CanTest, SpiCheck and CanExpor. BeginTestCommand clears Results and writes
 * the start register; changing SpiCheck writes the SPI register, both on the stored port. Results
 * are exported to a workbook on the desktop.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using Domin.Abstract;
using Domin.Entities;
using Domin.Mods;
using Infrastructure;
using Infrastructure.Abstract;
using Infrastructure.Attributes;
using Infrastructure.Concrete;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Mvvm;
using Services;
using Services.Abstract;
using Container = System.ComponentModel.Container;

namespace GeneralView.ViewModels
{
    public class Ph1000AutoTestViewModel : BindableBase
    {
        readonly IEventAggregator _ea;
        readonly string _portName;
        readonly IModbusDataHandler _handler;

        /// <summary>
        /// Registers copied into the Ph1000 snapshot and read by GetResult; 0x4EC2 and 0x4EC3 are
        /// also the addresses written by BeginTestCommand and SpiCommandSend.
        /// </summary>
        readonly int[] _autoTestAddr = new[]
        {
            0x62F5, 0x62F6, 0x62F7, 0x62F8, 0x62F9, 0x62FA, 0x62FB, 0x62FC, 0x62FD, 0x62FE,
            0x4EC2, 0x4EC3
        };

        /// <summary>
        /// Indexed by TestStatus; GetResult uses only indices 2 to 4 (Pass, Stop, Fail), and the
        /// whole array goes to the exporter.
        /// </summary>
        readonly string[] _testResults = new[] { "Waiting", "Running", "Pass", "Stop", "Fail", "All OK" };

        /// <summary>
        /// Index 0 is empty so TestStep 1 to 8 indexes its name directly; the empty entry is
        /// filtered out for CanExpor, and the names serve as keys keeping one result per step.
        /// </summary>
        readonly string[] _testStep = new[]
        {
            "",
            "Grid Over Volt1 Test", "Grid Under Volt1 Test", "Grid Over Freq1 Test", "Grid Under Freq1 Test",
            "Grid Over Volt2 Test", "Grid Under Volt2 Test", "Grid Over Freq2 Test", "Grid Under Freq2 Test"
        };

        private readonly int _deviceId;
        private readonly ISpecificExport _specificExporter;
        private readonly IExtractor _extractor;

        /// <summary>
        /// Set from the first event where either is empty, then kept and written into the export.
        /// </summary>
        private string _serialNo;
        private string _softWareV;

        private readonly ILogger _logger = ContainerLocator.Current.Resolve<ILogger>();


        private Ph1000M _ph1000;

        private bool _canTest;

        private bool _spiCheck;
        private bool _canExpor;

        private string _err;

        private ObservableCollection<Ph1000AutoTestResult> _results = new ObservableCollection<Ph1000AutoTestResult>();

        public Ph1000AutoTestViewModel(string portName, int deviceId)
        {
            _portName = portName;
            _deviceId = deviceId;
            _handler = ContainerLocator.Current.Resolve<IModbusDataHandler>();
           _ea = ContainerLocator.Current.Resolve<IEventAggregator>();
           _extractor = ContainerLocator.Current.Resolve<IExtractor>();
           _specificExporter = ContainerLocator.Current.Resolve<ISpecificExport>();
            _ea.GetEvent<SentPh1000TestMod>().Subscribe(GetTestMod);
           
        }

        private  void GetTestMod(Ph1000M obj)
        {
            if (obj.DeviceId == _deviceId)
            {
                if (string.IsNullOrEmpty(_serialNo)||string.IsNullOrEmpty(_softWareV))
                {
                    _serialNo = obj.SerialNumber;
                    _softWareV = obj.SoftwareVersionStr;
                }
                Ph1000 =_extractor. SaveOriginalData<Ph1000M>(_autoTestAddr, obj);

                //拿结果
                var result = GetResult(obj);
                if (result != null)
                {
                    // GetResult returns null for a step already in Results, so each step appears
                    // once until BeginTestCommand clears the list.
                    Results.Add(result);
                }

                CanTest = obj.EnableSpi == 1;
                CanExpor = CanExport(_results, _testStep.Where(p => !string.IsNullOrEmpty(p)).ToList());


                // The SpiCheck setter also writes register 0x4EC3, so a state reported by the
                // device is written back. If the device still reports the old state after a user
                // toggle, the next event reverts it and writes that state again.
                if (_spiCheck != (obj.EnableSpi == 1))
                {
                    SpiCheck = (obj.EnableSpi == 1);
                }
            }
            
        }

        public Ph1000M Ph1000
        {
            get => _ph1000;
            set
            {
                if (Equals(value, _ph1000)) return;
                _ph1000 = value;
                RaisePropertyChanged(nameof(Ph1000));
            }
        }

        public ObservableCollection<Ph1000AutoTestResult> Results
        {
            get => _results;
            set
            {
                if (Equals(value, _results)) return;
                _results = value;
                RaisePropertyChanged(nameof(Results));
            }
        }


        public bool CanTest
        {
            get => _canTest;
            set
            {
                if (value == _canTest) return;
                _canTest = value;
                RaisePropertyChanged(nameof(CanTest));
            }
        }

        public bool CanExpor
        {
            get => _canExpor;
            set
            {
                if (value == _canExpor) return;
                _canExpor = value;
                RaisePropertyChanged(nameof(CanExpor));
            }
        }

        public bool SpiCheck
        {
            get => _spiCheck;
            set
            {
                if (value == _spiCheck) return;
                _spiCheck = value;
                // Every actual change, from the view or from GetTestMod, publishes a write; the
                // early return skips unchanged values.
                SpiCommandSend(value);
                RaisePropertyChanged(nameof(SpiCheck));
            }
        }

        private void SpiCommandSend(bool value)
        {
            ushort v = (ushort)(value ? 1 : 0);
            // Single-value WriteData form: 1 when checked, 0 when not.
            var command = new WriteData((byte)_deviceId, 0x4EC3, v);
            _ea.GetEvent<SendCommandToStorage>().Publish(new KeyValuePair<string, List<WriteData>>(_portName, new List<WriteData>() { command }));
        }

        public string Err
        {
            get => _err;
            set
            {
                if (value == _err) return;
                _err = value;
                RaisePropertyChanged(nameof(Err));
            }
        }


        /// <summary>
        /// True only when each name in steps appears among the result names; an empty steps list
        /// gives true, and extra or duplicate results do not matter.
        /// </summary>
        private bool CanExport(ObservableCollection<Ph1000AutoTestResult> results, List<string> steps)
        {
            var names = results.Select(p => p.Name).ToList();
            foreach (var step in steps)
            {
                if(!names.Contains(step))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// 需要分析数据，拿到该步的结果
        /// </summary>
        /// <param name="device"></param>
        /// <returns></returns>
        private Ph1000AutoTestResult GetResult(Ph1000M device)
        {
            Ph1000AutoTestResult result = null;
            try
            {
                var status = device.TestStatus;
                // Only statuses 2, 3 and 4 produce a result; others, such as 0 or 1, return null.
                if (status ==2||status==3||status==4)
                {
                    var step = device.TestStep;
                    // Steps outside 1 to 8 are ignored, which also keeps the _testStep index in
                    // range.
                    if (step > 0 && step <= 8)
                    {
                        var name = _testStep[step];
                        if (!_results.Select(p => p.Name).ToArray().Contains(name))
                        {
                            result = new Ph1000AutoTestResult
                            {
                                Name = _testStep[step]
                            };

                            // If no property carries one of the four read addresses, the lookup
                            // below throws; the catch sets Err, yet the result already created,
                            // holding only Name, is still returned and added.
                            var dic = GetModsAddrValue(_autoTestAddr, device);
                            // Steps 1, 2, 5 and 6 use 0.1 V units, the rest 0.01 Hz: raw 2530 on
                            // step 1 shows as 253 V, raw 5012 on step 3 as 50.12 Hz.
                            var unit = step ==1 || step ==2 || step ==5 || step ==6 ? "V" : "Hz";
                            var resolution = unit == "V" ? 0.1 : 0.01;

                            
                            // If any of the four values is null or not an integer, the result
                            // keeps only its Name yet is still added and counts for CanExpor.
                            if (int.TryParse(dic[0x62F9], out int tVal) && int.TryParse(dic[0x62FA], out int tTime)
                                                                        && int.TryParse(dic[0x62FD], out int rVal) &&
                                                                        int.TryParse(dic[0x62FE], out int rTime))
                            {
                                result.ThreValue = $"{tVal * resolution:0.##} {unit}";
                                result.ThreTime = $"{tTime} ms";
                                result.ReadingValue = $"{rVal * resolution:0.##} {unit}";
                                result.ReadingTime = $"{rTime} ms";
                                result.Result = _testResults[device.TestStatus];
                            }


                        }
                    }
                }
                // Success clears any earlier error, so Err reflects only the latest event.
                Err=string.Empty; 
            }
            catch (Exception e)
            {
                _logger.Info(e.Message);
                _logger.Info(e.StackTrace);
                Err = e.Message;
            }

            return result;
        }

        /// <summary>
        /// Maps each listed address to the string form of its property; only a property's first
        /// ModbusAttribute is checked, null values stay null, and unmatched addresses are absent.
        /// </summary>
        private Dictionary<int , string> GetModsAddrValue(IEnumerable<int> addr, DeviceModelBase obj)
        {
            Dictionary<int, string> res = new Dictionary<int, string>();
            Type t = obj.GetType();
            var addrs = addr as int[] ?? addr.ToArray();
            foreach (PropertyInfo p in t.GetProperties())
            {
                object attrs =p.GetCustomAttributes(typeof(ModbusAttribute), false).FirstOrDefault();
                if (attrs != null)
                {
                    var modAttr = attrs as ModbusAttribute;
                    if (modAttr !=null && addrs.Contains(modAttr.Address))
                    {
                        res[modAttr.Address] = p.GetValue(obj, null)?.ToString();
                    }
                }
            }

            return res;
        }



        /// <summary>
        /// Writes AutoTestResult.xlsx on the user's desktop with the status names, serial number
        /// and software version; the command runs whether or not CanExpor is true.
        /// </summary>
        public DelegateCommand ExportResultCommand => new DelegateCommand(() =>
        {
            try
            {
                //采用桌面
                string path = Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.Desktop),
                    "AutoTestResult.xlsx");

                _specificExporter.Ph1000AutoTestResltToExcel(
                    _results, path, "Ph1000", "Autotest", _testResults, _serialNo,_softWareV);
                Err = string.Empty;
            }
            catch (Exception e)
            {
                _logger.Info(e.Message);
                _logger.Info(e.StackTrace);
                Err = e.Message;
            }

        });

        public DelegateCommand BeginTestCommand => new DelegateCommand(() =>
        {
            // Clearing first lets every step be recorded again, since GetResult skips names
            // already present.
            Results.Clear();
        
            //发送指令 开始ph1000自动化
            var write = new WriteData((byte)_deviceId, 0x4EC2, 1);
            _ea.GetEvent<SendCommandToStorage>().Publish(new KeyValuePair<string, List<WriteData>>(_portName, new List<WriteData>() { write }));
        });

        /// <summary>
        /// Publishes a made-up Ph1000M with DeviceId 10 and TestStatus 2, handled only by an
        /// instance created for device 10; parameter "3" gives TestStep 3 and TimeCount 300.
        /// Non-numeric parameters do nothing.
        /// </summary>
        public DelegateCommand<string> TestCommand => new DelegateCommand<string>(s =>
        {
            //用于测试，模拟发布ph1000j检测数据
            if (int.TryParse(s, out int step))
            {

                var testModEvent = _ea.GetEvent<SentPh1000TestMod>();
                Ph1000M device = new Ph1000M
                {
                    TestStep = (short)step ,TimeCount = (short)(step*100),VfValue = (short)(step*200),VfDefaultValue = (short)(step*300),VfDefaultProtectTime =( short)(step*400),
                TestStatus = 2, FaultValue = (short)(step*500), TripValue = (short)(step*600), BreakTime = (short)(step*700)
                };
                device.DeviceId = 10;
                device.EnableSpi = 1;
                testModEvent.Publish(device);
            }
        });
    }
}
