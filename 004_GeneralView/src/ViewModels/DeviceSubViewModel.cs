/*
 * Edits the Modbus-mapped properties of one device and sends the changed ones as write commands.
 * The constructor records the charger and inverter ids and level-1 address lists and fills
 * AddressValue, keyed by Modbus address, with the device's current values for addresses in either
 * list. The view edits AddressValue, and Confirm compares each entry with the property on Device,
 * scales and range-checks changed numbers, and publishes the resulting WriteData list with
 * PortName on SendCommandToStorage. Derived classes hook in through AfterAddressValueinItialized,
 * BeforeConfirm and Confirm, and both Confirm and Cancel end by closing every window owned by the
 * main window.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;
using Domin.Abstract;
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
    public class DeviceSubViewModel<T> : BindableBase, IWriteSub
    {
        /// <summary>
        /// Holds the result of Helper.Copy on the constructor's device; Confirm reads its
        /// properties as the values from before editing.
        /// </summary>
        protected readonly T Device;
        public readonly ILogger _logger = ContainerLocator.Current.Resolve<ILogger>();

        protected readonly IEventAggregator EventAggregator = ContainerLocator.Current.Resolve<IEventAggregator>();
        protected readonly IModbusDataHandler Mdh = ContainerLocator.Current.Resolve<IModbusDataHandler>();
        /// <summary>
        /// Only addresses in this list or in InverterLevel1Address get an AddressValue entry; a
        /// null list counts as empty there.
        /// </summary>
        protected readonly int[] ChargerLevel1Address;
        protected readonly int ChargerId;
        protected readonly int[] InverterLevel1Address;
        protected readonly int InverterterId;
        private string _err;
        public string PortName { get; set; }
        private Dictionary<int, object> _addressValue = new Dictionary<int, object>();

        protected DeviceSubViewModel(T device, int chargerId, int inverterId, int[] chargerAddress,
            int[] inverterAddress, string portName)
        {
            if (device == null)
            {
                throw new Exception("data paramters can not be null");
            }
            // The addresses must be assigned before SetAddressValue, which filters on them;
            // PortName is assigned after it and so is still null inside
            // AfterAddressValueinItialized.
            Device = Helper.Copy<T>(device);
            ChargerId = chargerId;
            InverterterId = inverterId;
            ChargerLevel1Address = chargerAddress;
            InverterLevel1Address = inverterAddress;

            SetAddressValue(device);
            PortName = portName;
        }

        public Dictionary<int, object> AddressValue
        {
            get => _addressValue;
            set
            {
                _addressValue = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Called from the base constructor, so an override runs before any derived constructor
        /// body has run.
        /// </summary>
        protected virtual void AfterAddressValueinItialized()
        {
        }

        public string Err
        {
            get => _err;
            set
            {
                _err = value;
                RaisePropertyChanged();
            }
        }

        public DelegateCommand<bool?> ConfirmCommand =>
            new DelegateCommand<bool?>(Confirm);

        public DelegateCommand CancelCommand =>
            new DelegateCommand(Cancel);

        private void SetAddressValue(T device)
        {
            var info = device.GetType().GetProperties();
            foreach (var property in info)
            {
                var attributes = property.GetCustomAttributes(typeof(ModbusAttribute), false);
                if (attributes.Length != 0)
                {
                    foreach (ModbusAttribute attr in attributes)
                    {
                        // A property with several Modbus attributes can add several keys; if two
                        // properties share an address, the value of the one read last is kept.
                        if ((ChargerLevel1Address?.Contains(attr.Address) ?? false) ||
                            (InverterLevel1Address?.Contains(attr.Address) ?? false))
                        {
                            AddressValue[attr.Address] = property.GetValue(device, null);
                        }
                    }
                }
            }

            AfterAddressValueinItialized();
        }

        /// <summary>
        /// isSigle chooses the WriteData form: true gives a single value, false a one-element
        /// array. A null argument makes isSigle.Value throw, which the catch reports in Err.
        /// </summary>
        protected virtual void Confirm(bool? isSigle = true)
        {
            try
            {
                BeforeConfirm();
                var info = Device.GetType().GetProperties();
                var dataToWirte = new List<WriteData>();
                var errorMessage = new StringBuilder();
                foreach (var property in info)
                {
                    var attributes = property.GetCustomAttributes(typeof(ModbusAttribute), false);
                    if (attributes.Length != 0)
                    {
                        var displayAttribute =
                            property.GetCustomAttributes(typeof(DisplayAttribute), false).FirstOrDefault() as
                                DisplayAttribute;
                        var limitationAttribute =
                            property.GetCustomAttributes(typeof(ModbusValueScopeAttribute), false).FirstOrDefault() as
                                ModbusValueScopeAttribute;
                        foreach (ModbusAttribute attr in attributes)
                        {
                            if (AddressValue.ContainsKey(attr.Address))
                            {
                                if (AddressValue[attr.Address] != null)
                                {
                                    var originalValue = property.GetValue(Device, null);
                                    // Equals also compares types, so an edited value of another
                                    // type, such as the string "5" against an int 5, counts as
                                    // changed and is written.
                                    if (originalValue == null ||
                                        !originalValue.Equals(AddressValue[attr.Address]))
                                    {
                                        var propertyName = displayAttribute == null
                                            ? property.Name
                                            : displayAttribute.Name;
                                        if (double.TryParse(AddressValue[attr.Address].ToString(),
                                            out var value))
                                        {
                                            // The typed value is divided by the attribute's
                                            // Coefficient and rounded to the register value: 12.5
                                            // with Coefficient 0.1 gives 125. Math.Round uses
                                            // banker's rounding by default, so 2.5 becomes 2.
                                            var sendValue = (short)Math.Round(value / attr.Coefficient);
                                            // The range check uses the typed value, not the scaled
                                            // one; an out-of-range value is only recorded here, so
                                            // every out-of-range field is reported together after
                                            // the loop and nothing is sent.
                                            if (limitationAttribute != null)
                                                if (value > limitationAttribute.MaxValue ||
                                                    value < limitationAttribute.MinValue)
                                                {
                                                    errorMessage.Append(string.Format(
                                                            "{0} value({1}) is not in the range({2}~{3})",
                                                            propertyName, value, limitationAttribute.MinValue,
                                                            limitationAttribute.MaxValue))
                                                        .Append(Environment.NewLine);
                                                }

                                            // Throws only when both address lists are non-null and
                                            // neither holds the address; a null list counts as
                                            // containing it.
                                            if (!(ChargerLevel1Address?.Contains(attr.Address) ?? true))
                                            {
                                                if (!(InverterLevel1Address?.Contains(attr.Address) ?? true))
                                                {
                                                    throw new Exception("charger or inverter address error");
                                                }
                                            }
                                            // An address in the charger list goes to ChargerId and
                                            // any other to InverterterId, e.g. an address only in
                                            // the inverter list, or any address when
                                            // ChargerLevel1Address is null.
                                            var deviceId =
                                                (ChargerLevel1Address?.Contains(attr.Address) ?? false)
                                                    ? ChargerId
                                                    : InverterterId;
                                            if (isSigle.Value)
                                            {
                                                dataToWirte.Add(new WriteData((byte)deviceId,
                                                    (ushort)attr.Address, (ushort)sendValue, null));
                                            }
                                            else
                                            {
                                                var sendValues = new ushort[]
                                                {
                                                    (ushort)sendValue
                                                };
                                                dataToWirte.Add(new WriteData((byte)deviceId,
                                                    (ushort)attr.Address, 0, sendValues));
                                            }
                                        }
                                        else
                                        {
                                            // A value that does not parse as a number stops
                                            // Confirm at once, unlike range errors, which are
                                            // collected first.
                                            throw new Exception(propertyName + " error" +
                                                                ":Please input a number");
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                if (errorMessage.Length != 0) throw new ModbusException(errorMessage.ToString());

                // Published even when no value changed, in which case the list is empty.
                EventAggregator.GetEvent<SendCommandToStorage>()
                    .Publish(new KeyValuePair<string, List<WriteData>>(PortName, dataToWirte));

                Close();
            }
            catch (Exception e)
            {
                // On any failure nothing is published and the window stays open with the message
                // in Err.
                Err = e.Message;
                _logger.Info(e.Message);
                _logger.Info(e.StackTrace ?? "");
            }
        }

        protected virtual void BeforeConfirm()
        {
        }

        private void Cancel()
        {
            Close();
        }

        protected void Close()
        {
            // Closes every window the main window owns, not only the one bound to this view model;
            // with no main window nothing happens.
            var win = Application.Current.MainWindow;
            if (win?.OwnedWindows != null)
                foreach (Window subWin in win.OwnedWindows)
                    subWin.Close();
        }
    }
}
