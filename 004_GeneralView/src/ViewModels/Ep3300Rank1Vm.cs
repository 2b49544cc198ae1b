/*
 * Holds the option lists for a settings view of an Ep3300M device, sized to the device's battery
 * class and rated power. The constructor passes everything to the base view model and then runs
 * GenerateItemsSource once. That method scales 12V-based voltage tables to the battery class and
 * builds the bulk-current list from a lookup of maximum current. Each list is exposed through a
 * property that raises change notification. Two commands publish a single WriteData write for
 * PortName through the event aggregator and then close the view.
 */
using Domin.Entities;
using Infrastructure;
using Infrastructure.Concrete;
using Prism.Commands;
using Prism.Events;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;

namespace GeneralView.ViewModels
{
    public class Ep3300Rank1Vm : DeviceSubViewModel<Ep3300M>
    {
        private ObservableCollection<double> _shutdownVoltage;
        private ObservableCollection<double> _absorptionChargeVoltage;
        private ObservableCollection<double> _floatChargeVoltage;
        private ObservableCollection<int> _bulkCurrent;
        private ObservableCollection<double> _point2Inv;
        private ObservableCollection<double> _point2Grid;

        //设备额定功率对应的最大充电电流 支持12V、24V、48V
        private readonly Dictionary<int, int?[]> MaxChargeCurrentDic = new Dictionary<int, int?[]>()
        {
            [12]=new int?[] { 30,45,60,null,null,null,null },
            [24]=new int?[] {20,25,30,40,60,null,null },
            [48] = new int?[] {null,null,null,20,30,35,40}
        };

        public Ep3300Rank1Vm(Ep3300M device, int chargerId, int inverterId, int[] chargerAddress, int[] inverterAddress, string portName) : base(device, chargerId, inverterId, chargerAddress, inverterAddress, portName)
        {
            // Runs after the base constructor has stored the device, so the lists are ready before
            // any binding reads them.
            GenerateItemsSource(device);
        }

        /// <summary>
        /// 初始化内部数据
        /// </summary>
        /// <param name="device"></param>
        private void GenerateItemsSource(Ep3300M device)
        {
            // These tables hold 12V values, and the factor below scales them in place before they
            // are wrapped in collections.
            double[] shutdownVoltageSource = new double[] { 10.0, 10.5, 11.0 };
            double[] absorptionChargeVoltageSource = new double[] { 13.8, 13.9, 14.0, 14.1, 14.2, 14.3, 14.4, 14.5 };
            double[] floatChargeVoltageSource = new double[] { 13.5, 13.6, 13.7 };
            double[] point2Inv = new double[] { 13.0, 13.5, 14.0 };
            double[] point2Grid = new double[] { 10.5, 11.0, 11.5, 12.0 };
 
            List<double[]> SourceList = new List<double[]>() { shutdownVoltageSource, absorptionChargeVoltageSource, floatChargeVoltageSource, point2Inv, point2Grid };

            // Any class other than 24 or 48 keeps the 12V values. For example, 24 gives factor 2,
            // so the shutdown table becomes 20, 21 and 22.
            int factor = 1;
            switch (device.BatClass)
            {
                case 24:
                    factor = 2;
                    break;
                case 48:
                    factor = 4;
                    break;
            }

            //根据电池类型换算电池电压值
            foreach (var item in SourceList)
            {
                for (int i = 0; i < item.Length; i++)
                {
                    item[i] = item[i] * factor;
                }
            }

            //生成电池充电电流范围
            if (int.TryParse(device.BatClass.ToString(), out int batClass) && MaxChargeCurrentDic.ContainsKey(batClass))
            {
                if (int.TryParse(device.RatedPower.ToString(), out int ratedPower))
                {
                    int?[] maxChargeCurrent = MaxChargeCurrentDic[batClass];
                    int index;
                    switch (ratedPower)
                    {
                        case 1000:
                            index = 0;
                            break;
                        case 1500:
                            index = 1;
                            break;
                        case 2000:
                            index = 2;
                            break;
                        case 3000:
                            index = 3;
                            break;
                        case 4000:
                            index = 4;
                            break;
                        case 5000:
                            index = 5;
                            break;
                        case 6000:
                            index = 6;
                            break;
                        default:
                            index = -1;
                            break;
                    }
                    // A default of -1 or a null cell leaves BulkCurrent unset, so it stays null.
                    // For example, 12V at 3000 W hits null, while 24V at 3000 W gives 40.
                    if (index>=0&&index<=6&&maxChargeCurrent[index] is int current)
                    {
                        List<int> source=new List<int>();
                        // Fills in 5 A steps starting at 10 up to the maximum. For example, 40
                        // gives 10, 15, 20, 25, 30, 35 and 40.
                        for (int i = 10; i <= current; i += 5)
                        {
                            source.Add(i);
                        }
                        BulkCurrent = new ObservableCollection<int>(source);
                    }
                }
            }

            // These are assigned through the properties so that a bound view is told each list
            // changed.
            ShutdownVoltage = new ObservableCollection<double>(shutdownVoltageSource);
            AbsorptionChargeVoltage = new ObservableCollection<double>(absorptionChargeVoltageSource);
            FloatChargeVoltage = new ObservableCollection<double>(floatChargeVoltageSource);
            Point2Inv = new ObservableCollection<double>(point2Inv);
            Point2Grid = new ObservableCollection<double>(point2Grid);

        }

        /// <summary>
        /// Has effect only in builds that define DEBUG. It overwrites the device's class and power
        /// with 48 and 6000, which selects the 40 cell of the table.
        /// </summary>
        [Conditional("DEBUG")]
        private void IniDevice(Ep3300M device)
        {
            //强制改数据，debug下用以调试
            device.BatClass = 48;
            device.RatedPower = 6000;
        }

        //恢复设置指令
        public DelegateCommand RestoreCommand => new DelegateCommand(Restore);
        private void Restore()
        {
            // Writes a single value of 1 to register 32000, sent to the storage handler as a
            // one-item list keyed by this view's port name.
            ushort[] data = new ushort[] { 1 };
            var command = new WriteData(10, 32000, 0, data);
            EventAggregator.GetEvent<SendCommandToStorage>().Publish(new KeyValuePair<string, List<WriteData>>(PortName, new List<WriteData> { command }));
            // Closes the view right after publishing, without waiting for any reply to the write.
            Close();
        }

        //重置计算次数指令
        public DelegateCommand ResetCommand => new DelegateCommand(Reset);
        private void Reset()
        {
            // Same pattern as Restore, but the single value of 1 goes to register 32001.
            ushort[] data = new ushort[] { 1 };
            var command = new WriteData(10, 32001, 0, data);
            EventAggregator.GetEvent<SendCommandToStorage>().Publish(new KeyValuePair<string, List<WriteData>>(PortName, new List<WriteData> { command }));
            Close();
        }

        //关机电压
        public ObservableCollection<double> ShutdownVoltage
        {
            get => _shutdownVoltage;
            set
            {
                // The setter always raises notification, even when the same instance is assigned
                // again.
                _shutdownVoltage = value;
                RaisePropertyChanged(nameof(ShutdownVoltage));
            }
        }

        //吸收充电电压
        public ObservableCollection<double> AbsorptionChargeVoltage
        {
            get => _absorptionChargeVoltage;
            set
            {
                _absorptionChargeVoltage = value;
                RaisePropertyChanged(nameof(AbsorptionChargeVoltage));
            }
        }

        //浮充充电电压
        public ObservableCollection<double> FloatChargeVoltage
        {
            get => _floatChargeVoltage;
            set
            {
                _floatChargeVoltage = value;
                RaisePropertyChanged(nameof(FloatChargeVoltage));
            }
        }

        //恒流充电电流
        public ObservableCollection<int> BulkCurrent
        {
            get => _bulkCurrent;
            set
            {
                // Stays null when the battery class or rated power has no table entry, so bindings
                // must handle a missing list.
                _bulkCurrent = value;
                RaisePropertyChanged(nameof(BulkCurrent));
            }
        }

        //市电充电PV产生电压值
        public ObservableCollection<double> Point2Inv
        {
            // Scaled by the battery factor like the other voltage lists. For example, at 48V it
            // holds 52, 54 and 56.
            get => _point2Inv;
            set
            {
                _point2Inv = value;
                RaisePropertyChanged(nameof(Point2Inv));
            }
        }

        //R位接口被判断电压
        public ObservableCollection<double> Point2Grid
        {
            // Holds 10.5 to 12.0 times the factor. For example, at 24V it holds 21, 22, 23 and 24.
            get => _point2Grid;
            set
            {
                _point2Grid = value;
                RaisePropertyChanged(nameof(Point2Grid));
            }
        }
    }
}
