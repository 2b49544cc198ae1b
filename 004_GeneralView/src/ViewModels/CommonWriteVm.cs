/*
 * Lets a dialog edit selected Modbus registers of a device and queue the changed ones for writing.
 * The constructor uses reflection to copy values into the AddressValue dictionary for the view to
 * bind and edit. It takes each device property whose ModbusAttribute address is in the affected
 * list, keyed by that address. Confirm walks the same properties again and turns each edited entry
 * that differs from the live property into a WriteData. It publishes the list on
 * SendCommandToStorage, keyed by the courier's port name, then closes the write dialogs through
 * Cancel. Subclasses hook in through AfterAddressValueinItialized and BeforeConfirm, and failures
 * appear in Err and the log.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;
using Domin.Abstract;
using Domin.Mods;
using Infrastructure;
using Infrastructure.Abstract;
using Infrastructure.Attributes;
using Infrastructure.Concrete;
using Infrastructure.Exceptions;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Mvvm;

namespace GeneralView.ViewModels
{
    public class CommonWriteVm:BindableBase, IWriteSub
    {

        /// <summary>
        /// Source of the initial values and the baseline that Confirm compares edits against;
        /// protected so subclasses can use it in their hooks.
        /// </summary>
        protected readonly DeviceModelBase Device;
        private readonly Courier _curCourier;
        /// <summary>
        /// Addresses this dialog may write: SetAddressValue only fills entries for these, and
        /// Confirm rejects any other address found in AddressValue.
        /// </summary>
        private readonly int[] _affectAddress;
        private string _err;
        public readonly ILogger _logger = ContainerLocator.Current.Resolve<ILogger>();
        private readonly IModbusDataHandler _mdh = ContainerLocator.Current.Resolve<IModbusDataHandler>();
        private readonly IEventAggregator _eventAggregator = ContainerLocator.Current.Resolve<IEventAggregator>();

        //给显示属性赋值
        private Dictionary<int, object> _addressValue = new Dictionary<int, object>();

        /// <summary>
        /// Any exception while reading the device is caught, so the instance is still created,
        /// holding whatever entries were filled before the failure and the message in Err.
        /// </summary>
        public CommonWriteVm(Courier selectedCourier, DeviceModelBase device, int[] affectAddress)
        {
            try
            {
                Device = device;
                _curCourier = selectedCourier;
                _affectAddress = affectAddress;
                // This ends by calling the virtual AfterAddressValueinItialized from inside the
                // constructor, so an override runs before any derived constructor body has
                // executed.
                SetAddressValue(device, affectAddress);

            }
            catch (Exception ex)
            {

                Err = Helper.GetInnerExcepetionInfo(ex);
                _logger.Info(ex.Message);
                _logger.Info(ex.StackTrace);
            }
        }

        /// <summary>
        /// An affected address that matches no property gets no key, so Confirm writes nothing for
        /// it; a property with several affected ModbusAttributes gets its value stored under each
        /// address.
        /// </summary>
        private void SetAddressValue(DeviceModelBase device,int[] affectAddress)
        {

            foreach (PropertyInfo p in device.GetType().GetProperties())
            {
                var attrs = p.GetCustomAttributes(typeof(ModbusAttribute), false);
                if (attrs.Any()) //找到字段
                {
                    foreach (ModbusAttribute attr in attrs)
                    {
                        if (affectAddress.Contains(attr.Address))
                        {
                            // Assigning by indexer means a later property with the same address
                            // overwrites an earlier one instead of throwing.
                            _addressValue[attr.Address] = p.GetValue(device, null);
                        }
                    }
                }
            }
            AfterAddressValueinItialized();
        }

        protected virtual void AfterAddressValueinItialized() { }

        protected virtual void BeforeConfirm() { }


        public string Err
        {
            get => _err;
            set
            {

                _err = value;
                RaisePropertyChanged(nameof(Err));
            }
        }

        /// <summary>
        /// The expression-bodied property builds a new command on each read; the bound parameter
        /// picks single-register writes (true or null) or the multiple-register form (false).
        /// </summary>
        public DelegateCommand<bool?> ConfirmCommand => new DelegateCommand<bool?>(Confirm);

        protected void Confirm(bool? isSigle)
        {
            if (!isSigle.HasValue)
            {
                isSigle = true; //默认单点
            }
            try
            {
                BeforeConfirm();//特殊机型需要先写其他的寄存器
                Type t = Device.GetType();
                List<WriteData> dataList = new List<WriteData>();
                // Collects every out-of-range message so all are shown together; commands are
                // still built for those values, but a non-empty builder stops publishing after the
                // loop.
                StringBuilder sb = new StringBuilder();

                foreach (PropertyInfo p in t.GetProperties())
                {
                    var attrs = p.GetCustomAttributes(typeof(ModbusAttribute), false);
                    if (attrs.Length == 0)
                    {
                        continue;
                    }
                    DisplayAttribute nameAttr =
                        p.GetCustomAttributes(typeof(DisplayAttribute), false).FirstOrDefault() as DisplayAttribute;
                    ModbusValueScopeAttribute attrV =
                        p.GetCustomAttributes(typeof(ModbusValueScopeAttribute), false).FirstOrDefault() as ModbusValueScopeAttribute;

                    foreach (ModbusAttribute attribute in attrs)
                    {
                        // Entries that are missing or null are skipped, so clearing an entry to
                        // null leaves that register unwritten.
                        if (_addressValue.ContainsKey(attribute.Address) && _addressValue[attribute.Address] != null)
                        {
                            object originalValue = p.GetValue(Device, null);
                            // Equality is object.Equals on boxed values, so an entry whose type
                            // differs from the property, such as the string "5" against an int 5,
                            // counts as changed.
                            if (originalValue == null || !originalValue.Equals(_addressValue[attribute.Address])) //给不为空
                            {
                                object value = _addressValue[attribute.Address];
                                string name = nameAttr == null ? p.Name : nameAttr.Name;

                                // Parsing from text accepts both numbers and numeric strings;
                                // anything else throws, aborting the whole confirm before anything
                                // is published.
                                if (double.TryParse(value.ToString(), out var doubleV))
                                {
                                    //获取到ushort值
                                    var intV = (short)(Math.Round(doubleV / attribute.Coefficient));//按系统转
                                    if (attrV != null)//如果数值含限制
                                    {
                                        // The range check uses the unscaled display value, not the
                                        // raw register value.
                                        if (doubleV > attrV.MaxValue || doubleV < attrV.MinValue)
                                        {
                                            sb.Append(string.Format("{0} value({1}) is not in the range({2}~{3})", name, doubleV, attrV.MinValue, attrV.MaxValue)).Append(Environment.NewLine);
                                        }
                                    }

                                    // Entries copied by SetAddressValue always pass; this only
                                    // trips for keys added through AddressValue, and a null list
                                    // skips the check.
                                    if (_affectAddress != null && !_affectAddress.Contains(attribute.Address))
                                    {
                                        throw new Exception("charger or inverter address error");
                                    }
                                    // The casts narrow silently: a DeviceId above 255 or an
                                    // address above 65535 wraps.
                                    int slaveId = Device.DeviceId;
                                    if (isSigle.Value)
                                    {
                                        dataList.Add(new WriteData((byte)slaveId, (ushort)attribute.Address, (ushort)intV, null));
                                    }
                                    else
                                    {
                                        ushort[] values = new ushort[] { (ushort)intV };
                                        dataList.Add(new WriteData((byte)slaveId, (ushort)attribute.Address, 0, values));
                                    }

                                }
                                else
                                {
                                    throw new Exception(name + " error:Please input a number");
                                }
                            }
                        }
                    }
                }

                // Raised only after every property was examined, so the message lists every
                // offending field.
                if (sb.Length != 0)
                {
                    throw new ModbusException(sb.ToString());
                }
                // Published even when the list is empty because no entry differed from the device.
                _eventAggregator.GetEvent<SendCommandToStorage>().Publish(
                    new KeyValuePair<string, List<WriteData>>(_curCourier.PortName, dataList));
                // Reached only after a successful publish; any exception leaves the dialog open
                // with the message in Err.
                Cancel();
            }
            catch (Exception ex)
            {
                Err = Helper.GetInnerExcepetionInfo(ex);
                _logger.Info(ex.Message);
                _logger.Info(ex.StackTrace);
            }

        }

        public DelegateCommand CancelCommand => new DelegateCommand(Cancel);

        /// <summary>
        /// Closes every window owned by the main window whose DataContext implements IWriteSub,
        /// including this dialog; windows with other view models stay open.
        /// </summary>
        public void Cancel()
        {
            var cur = Application.Current.MainWindow;
            if (cur?.OwnedWindows != null)
            {
                foreach (Window window in cur.OwnedWindows)
                {
                    if (window.DataContext is IWriteSub)
                    {
                        window.Close();
                    }
                }
            }
        }

        //传入address,生成其显示效果
        public Dictionary<int, object> AddressValue
        {
            get => _addressValue;
            set
            {
                // Replacing the dictionary raises a notification, but changes to entries of the
                // current dictionary do not.
                _addressValue = value;
                RaisePropertyChanged(nameof(AddressValue));
            }
        }


    }
}
