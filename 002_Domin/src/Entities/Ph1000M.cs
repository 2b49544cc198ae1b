/*
 * Models one PH1000 inverter as a notifying object whose properties are bound to Modbus register
 * addresses through attributes, with labels, units and database column order taken from
 * DataAnnotations attributes. Parse turns the raw register properties into display strings: a
 * padded serial number, version texts, 0.1-scaled energy totals built from high/low register
 * pairs, and error, warning, work-state and charge-status names taken from the static tables.
 * Parse reads only those raw properties, so its strings reflect whatever register values were set
 * before it ran. Animation separately maps PV, grid, load and battery readings to part and
 * current-flow states, and keeps the previous state while a voltage sits inside a threshold band.
 * Setters with backing fields raise a change event only when the value actually differs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using CALMENO.Controls.Mods;
using Domin.Abstract;
using Infrastructure;
using Infrastructure.Attributes;

namespace Domin.Entities
{
    /// <summary>
    /// Sealed device model: Parse and Animation override protected members of DeviceModelBase, and
    /// ToString names the device "PH1000" whatever its register values are.
    /// </summary>
    public sealed class Ph1000M : DeviceModelBase
    {
        /// <summary>
        /// Two power-factor direction labels: index 0 is "Leading" and index 1 is "Lagging".
        /// </summary>
        public static readonly string[] PfComboItem = { "Leading", "Lagging" };

        //Get error message
        public static readonly string[] ErrorMessageArr = {
            "Mode Switching Fault", "BMS Communication Fault", "No BAT Fault", "Backup Overload Fault",
            "Charger Temperature fault", "Battery Temperature fault", "Charger Fault", "SoftUp Fail Fault",
            "SoftFwfault", "PE fault", "CPU Communication Fault", "CEI Test Fail", "", "",
            "", "", "Inverter Frequency Fault", "Relay Fault", "Output Voltage Fault", "GFCI Damage",
            "Hall Sensor Fault", "Communication Fault", "Bus Voltage Fault", "Inverter Current Fault",
            "No Utility", "PV ISO Fault", "GFCI High", "DCI High", "PV High Fault",
            "Grid Voltage Fault", "Grid Frequency Fault", "Inverter Temperature fault"
        };

        //Get Warnning message
        public static readonly string[] WarnningMessageArr = {
            "BatSingleOverVolt", "BatSingleUnderVolt", "BatDisChgOverTemp", "BatDisChgUnderTemp",
            "BatDisChgOverCurr", "BatChgUnderCurr", "BatChgOverTemp", "BatChgUnderTemp",
            "BatPowerLow", "", "", "",
            "", "", "", ""
        };

        //Get GridTie Safety Type DYN_Gridtie(20161)
        public static readonly string[] GridtieSafetyTypeArr = { "Null", "VDE126", "TUV000", "AS4777-AUS", "CEI021",
            "SP1663", "XINA1", "N4105", "G83", "Ireland", "CQC", "Danmark", "G59",
            "CQC_K", "AS4777-NZL", "Korea"
        };

        /// <summary>
        /// Output-mode labels, index 0 "PF Mode" and index 1 "Q Mode"; like the other label tables
        /// it is static, so one copy serves every instance.
        /// </summary>
        public static readonly string[] OutputModeArr = { "PF Mode", "Q Mode" };

        //Local control (20189)
        public static readonly string[] LocalControlArr = { "Disable", "Enable" };
        //Self-definedPowerFactorCurve
        public static readonly string[] PfCharacteristicCurveArr = { "Disable", "Enable" };

        /// <summary>
        /// Parse hands this two-entry array, together with the BatteryTypeI register, to
        /// Helper.SelectToShow to produce the BatteryType text.
        /// </summary>
        public static readonly string[] BatteryTypeArr = { "Lead acid battery", "Lithium battery" };

        /// <summary>
        /// Six work-state labels that Parse passes with WorkStateI to Helper.SelectToShow to fill
        /// the persisted WorkState text.
        /// </summary>
        public static readonly string[] WorkStateArr = { "PowerOn", "SelfTest", "OffGrid", "Grid-Tie", "ByPass", "Stop" };

        /// <summary>
        /// Four energy-use mode labels; the EnergyUseMode register (10113) itself is kept as a raw
        /// short.
        /// </summary>
        public static readonly string[] EnergyUseModeArr = { "STORE_MODE", "LOAD_FRIST_MODE", "UPS_MODE", "GENERATOR_MODE" };

        /// <summary>
        /// Two labels for the DC MPPT mode setting; the DCMPPTModeSet register (20039) is likewise
        /// held as a raw short.
        /// </summary>
        public static readonly string[] DCMPPTModeSetArr = { "MPPT mode", "DC source mode" };

        /// <summary>
        /// Charge-status names keyed by codes 0 to 5. Unlike the array tables, this one is keyed,
        /// so a gap or a reordering of codes would not shift the other names. Parse passes it with
        /// BatteryChargeStatusI to Helper.SelectToShow.
        /// </summary>
        public static readonly Dictionary<int, string> BatteryChargeStatusArr = new Dictionary<int, string>()
        {  {0, "BAT_STANDBY"},  {1, "BAT_DISCHG"},  {2, "BAT_CONST_SMALL_CURRENT_CHG"},  {3, "BAT_CONST_LARGE_CURRENT_CHG"},
              {4, "BAT_CONST_VOLT_CHG"},  {5, "BAT_FLOAT_VOLT_CHG"}

        };

        /// <summary>
        /// Register addresses gathered into one list. It holds every 10xxx and 20xxx address bound
        /// by a Modbus attribute below except 20004, 20005 and 20163, and none of the 15xxx or
        /// 25xxx registers.
        /// </summary>
        public static readonly int[] AffectAddress = {
            10110, 10111, 10107, 10105, 10108, 10113, 10114, 10115, 10116,
            20201, 20202, 20203, 20205, 20206, 20207, 20211, 20106, 20133, 20134, 20135, 20136, 20108,
            20137, 20138, 20139, 20140, 20141, 20161, 20165, 20166, 20167, 20168, 20169, 20170, 20171,
            20172, 20173, 20174, 20175, 20176, 20177, 20178, 20179, 20180, 20195, 20196, 20197, 20198,
            20199, 20200, 20183, 20184, 20185, 20192, 20190, 20191, 20193, 20194, 20189, 20215, 20216,
            20217, 20218, 20219, 20213, 10275, 10276, 10277, 10278, 10279, 10280, 10281, 10282, 10283,
            10284, 10285, 10286, 10287, 10288, 10289, 20001, 20002, 20003, 20039
        };


        /// <summary>
        /// Backing fields for the properties that raise change notifications. Each setter compares
        /// the new value with its field and returns early when they are equal, so a poll that reads
        /// unchanged values raises no events.
        /// </summary>
        private string _workState;
        private string _serialNumber;
        private double? _batteryVoltage;
        private double? _batteryCurrent;
        private short? _batteryPower;
        private double? _chargerTemperature;
        private double? _pv1Voltage;
        private double? _pv1Current;
        private short? _pv1Power;
        private double? _pv2Voltage;
        private double? _pv2Current;
        private short? _pv2Power;
        private short? _pvPower;
        private double? _busVoltage;
        private double? _inverterVoltage;
        private double? _inverterCurrent;
        private short? _sInverter;
        private short? _qinverter;
        private double? _loadCurrent;
        private short? _loadPower;
        private short? _gridPower;
        private double? _gridFrequency;
        /// <summary>
        /// Version strings built in Parse. _softwareVersionStr becomes null when the software
        /// register is null, while the hardware string falls back to an empty string.
        /// </summary>
        private string _harderwareVersionStr;
        private string _softwareVersionStr;
        private ushort? _activePowerRead;
        private double? _inverterTemperature;
        /// <summary>
        /// Lifetime energy totals are kept as invariant-culture text that Parse builds from two
        /// register halves, not as numbers.
        /// </summary>
        private string _totalRechargeEnergy;
        private string _totalDischargeEnergy;
        private string _totalSellEnergy;
        private string _totalGenerateEnergy;
        /// <summary>
        /// Fault text produced by Parse; it is an empty string whenever both error registers read
        /// zero.
        /// </summary>
        private string _errorMessage;
        private double? _batterySoc;
        private double? _dailySellEnergy;
        private double? _dailyGenerateEnergy;
        private double? _dailyRechargeEnergy;
        private double? _dailyDischargeEnergy;
        private string _internalSoftwareVersionStr;

        /// <summary>
        /// Second group of backing fields. _vgirdR feeds the utility thresholds in Animation, and
        /// the three string fields are filled by lookups in Parse.
        /// </summary>
        private short? _batteryAh;
        private short? _reconnectTime;
        private double? _vgirdR;
        private double? _igirdR;
        private short? _inverterChargerFromGridEnable;
        private string _batteryChargeStatus;
        private short? _batteryReconnectTime;
        private string _batteryType;
        private ushort? _connectTime;
        private string _warningMessage;


        /// <summary>
        /// Derives a display state for PV, utility, load and battery each time it runs. Voltages
        /// use two thresholds: at or above the upper one a part is Normal, below the lower one it
        /// is Fail, and between them the previous state in DevicesStates is kept, so a reading that
        /// drifts around one level does not flicker. Lifted comparisons on null readings are false,
        /// so a null voltage also keeps the previous state, a null power yields Noactive, and a
        /// null load power yields Fail.
        /// </summary>
        protected override void Animation()
        {

            // A fresh object receives every field. The middle-band branches copy from the
            // still-current DevicesStates, and the finished object replaces DevicesStates only at
            // the end.
            VarDevicePartsStates deviceData = new VarDevicePartsStates();

            //PV
            if (Pv1Voltage >= 100 || Pv2Voltage >= 100)
            {
                // Either string at 100 V or more marks PV as Normal; for example, PV1 at 120 V
                // with PV2 at 0 V is Normal.
                deviceData.PvState = PartState.Normal;
            }
            else if (Pv1Voltage < 70 && Pv2Voltage < 70)
            {
                // Fail needs both strings under 70 V. A null voltage makes its comparison false,
                // so one null string with the other at 40 V falls through to the else branch and
                // keeps the previous state.
                deviceData.PvState = PartState.Fail;
            }
            else
            {
                // Mixed case, for example PV1 at 85 V and PV2 at 60 V: neither rule fires, so the
                // previous PV state stays.
                deviceData.PvState = DevicesStates.PvState;
            }

            // The PV flow shows Alarm only when PV power is positive and the state is Normal or
            // Activated. Activated can arrive only through the state copied in the middle band,
            // because this method never assigns it.
            deviceData.PvCur = PvPower > 0 && (deviceData.PvState == PartState.Normal || deviceData.PvState == PartState.Activated) ? CurState.Alarm : CurState.Noactive;


            //Utility
            if (VgirdR >= 110)
            {
                // The utility check looks only at VgirdR, not at VgirdS or VgirdT; 110 V or more
                // is Normal.
                deviceData.AcState = PartState.Normal;
            }
            else if (VgirdR < 80)
            {
                // Below 80 V is Fail; from 80 V up to just under 110 V the previous AC state is
                // kept.
                deviceData.AcState = PartState.Fail;
            }
            else
            {
                deviceData.AcState = DevicesStates.AcState;
            }

            if (GridPower > 0)
            {
                // Positive grid power gives an Active flow, negative gives Alarm, and zero or null
                // gives Noactive. This sign mapping is the reverse of the battery mapping below.
                deviceData.AcCur = CurState.Active;
            }
            else if (GridPower < 0)
            {
                deviceData.AcCur = CurState.Alarm;
            }
            else
            {
                deviceData.AcCur = CurState.Noactive;
            }

            //Load
            if (LoadPower >= 50)
            {
                // Load has a single 50 W threshold with no middle band, so the state and the flow
                // always change together.
                deviceData.LoadState = PartState.Normal;
                deviceData.LoadCur = CurState.Active;
            }
            else
            {
                // Any load power below 50 W, and also a null reading, sets both Fail and Noactive.
                deviceData.LoadState = PartState.Fail;
                deviceData.LoadCur = CurState.Noactive;
            }

            //Battery
            if (BatteryVoltage >= 35)
            {
                // Battery voltage bands: 35 V or more is Normal, below 30 V is Fail, and from 30 V
                // up to just under 35 V the previous battery state is kept.
                deviceData.BattState = PartState.Normal;
            }
            else if (BatteryVoltage < 30)
            {
                deviceData.BattState = PartState.Fail;
            }
            else
            {
                deviceData.BattState = DevicesStates.BattState;
            }

            if (BatteryPower > 0)
            {
                // Positive battery power maps to Alarm and negative to Active, the opposite of the
                // grid mapping above; zero or null gives Noactive.
                deviceData.BattCur = CurState.Alarm;
            }
            else if (BatteryPower < 0)
            {
                deviceData.BattCur = CurState.Active;
            }
            else
            {
                deviceData.BattCur = CurState.Noactive;
            }


            // Publishing the finished object in one assignment replaces every part state at once.
            DevicesStates = deviceData;
        }

        /// <summary>
        /// Rebuilds the display strings from the raw register properties. Serial number: each of
        /// the three parts is zero-padded to five digits, so 12, 345 and 6789 give
        /// "000120034506789", and any null part gives "". Hardware version: "V" followed by the
        /// number, with a dot inserted after the first digit, so 123 becomes "V1.23", a single
        /// digit 5 becomes "V5.", and null gives "". Each energy total is assigned only when both
        /// of its halves are present, so a missing half leaves the previous total in place.
        /// </summary>
        protected override void Parse()
        {

            //serialnumber
            SerialNumber = (SerialnumberHigh == null || SerialnumberMiddle == null ||
                            SerialnumberLow == null)
                ? ""
                : SerialnumberHigh.ToString().PadLeft(5, '0') +
                  SerialnumberMiddle.ToString().PadLeft(5, '0') + SerialnumberLow.ToString().PadLeft(5, '0');

            //Hardware Version 
            HarderwareVersionStr = Hardwareversion == null ? "" : ("V" + Hardwareversion.ToString()).Insert(2, ".");

            //Software Version
            SoftwareVersionStr = Ph1000SoftVerson(Softwareversion);

            // The first two values go through Helper.IntToAscii with 2, then a dash follows, then
            // three values as uppercase hex of at least two digits. A null among the last three
            // adds nothing. For example, 1, 2 and 10 give "01020A" after the dash, and 0x123 would
            // contribute three digits.
            InternalSoftwareVersionStr = Helper.IntToAscii(InternalSoftwareVersion1, 2) +
                                         Helper.IntToAscii(InternalSoftwareVersion2, 2) + "-" +
                                         InternalSoftwareVersion3?.ToString("X2") +
                                         InternalSoftwareVersion4?.ToString("X2") +
                                         InternalSoftwareVersion5?.ToString("X2");

            //Battery Type
            BatteryType = Helper.SelectToShow(BatteryTypeI, BatteryTypeArr);

            // The total is one count split over two registers. Both are written as four hex
            // digits, joined high half first and parsed back from base 16, which equals High ×
            // 65536 + Low for values that fit in four digits.
            if (TotalRechargeEnergyHigh != null && TotalRechargeEnergyLow != null)
            {
                var energy = String.Format("{0:X4}{1:X4}", TotalRechargeEnergyHigh, TotalRechargeEnergyLow);
                // For example, High 1 and Low 16 give "00010010", which parses to 65552;
                // multiplied by 0.1 that is about 6555.2.
                var energyDouble = Convert.ToInt64(energy, 16) * 0.1;
                // Invariant culture keeps "." as the decimal separator, so the stored text does
                // not depend on the machine's regional settings.
                TotalRechargeEnergy = energyDouble.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }

            if (TotalDischargeEnergyHigh != null && TotalDischargeEnergyLow != null)
            {
                // Same high/low join as the recharge total, here for registers 25247 and 25248.
                var energy = String.Format("{0:X4}{1:X4}", TotalDischargeEnergyHigh, TotalDischargeEnergyLow);
                var energyDouble = Convert.ToInt64(energy, 16) * 0.1;
                TotalDischargeEnergy = energyDouble.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }

            if (TotalSellEnergyHigh != null && TotalSellEnergyLow != null)
            {
                // Same join for the sell total, registers 25251 and 25252.
                var energy = String.Format("{0:X4}{1:X4}", TotalSellEnergyHigh, TotalSellEnergyLow);
                var energyDouble = Convert.ToInt64(energy, 16) * 0.1;
                TotalSellEnergy = energyDouble.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }

            if (TotalGenerateEnergyHigh != null && TotalGenerateEnergyLow != null)
            {
                // Same join for the generated total, registers 25257 and 25258.
                var energy = String.Format("{0:X4}{1:X4}", TotalGenerateEnergyHigh, TotalGenerateEnergyLow);
                var energyDouble = Convert.ToInt64(energy, 16) * 0.1;
                TotalGenerateEnergy = energyDouble.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }

            // Both registers at zero skip the decoding. A null register compares unequal to 0, so
            // a null paired with zero, or two nulls, still goes to the decoder, with "0000" used
            // for each null.
            if (Errormessage1 == 0 && Errormessage2 == 0)
            { }
            else
            {
                var errmessage1 = Errormessage1?.ToString("X4") ?? "0000";
                var errmessage2 = Errormessage2?.ToString("X4") ?? "0000";
                // Errormessage2 goes first as the high word. Errormessage1 0x0001 with
                // Errormessage2 0x8000 gives "80000001", which Helper.ModbusValueConvter reads
                // against the 32-entry ErrorMessageArr.
                var errorMessageHex = errmessage2 + errmessage1;
                ErrorMessage = Helper.ModbusValueConvter(errorMessageHex, ErrorMessageArr);
            }

            // Clears the text in exactly the case the block above skips, so a fault that has
            // cleared does not leave its previous message behind.
            if (Errormessage1 == 0 && Errormessage2 == 0)
            {
                ErrorMessage = string.Empty;
            }

            // warring message
            if (WarningMessage1 != 0)
            {
                // WarningMessage1 is a non-nullable ushort, so this is always four hex digits,
                // read against the 16-entry WarnningMessageArr; a zero register clears the text
                // instead.
                var warningMessageHex = WarningMessage1.ToString("X4");
                WarningMessage = Helper.ModbusValueConvter(warningMessageHex, WarnningMessageArr);
            }
            else
            {
                WarningMessage = string.Empty;
            }

            // WorkStateI is passed with the six WorkStateArr labels to Helper.SelectToShow.
            WorkState = Helper.SelectToShow(WorkStateI, WorkStateArr);

            // This call takes the keyed BatteryChargeStatusArr dictionary rather than an array.
            BatteryChargeStatus = Helper.SelectToShow(BatteryChargeStatusI, BatteryChargeStatusArr);
        }

        //Parse
        /// <summary>
        ///  SoftwareVersion
        /// </summary>
        private string Ph1000SoftVerson(short? val)
        {
            // Formats the register as four uppercase hex digits; a negative short still gives
            // four, for example -1 gives "FFFF".
            var strVer = val?.ToString("X4");
            // Null input returns null, not "". Otherwise the two hex pairs are joined by a space
            // and a dot is inserted at index 4, inside the second pair: 0x1234 gives "12 34" and
            // then "12 3.4".
            return string.IsNullOrWhiteSpace(strVer)
                ? strVer
                : (strVer.Substring(0, 2) + " " + strVer.Substring(2, 2)).Insert(4, ".");
        }

        public override string ToString()
        {
            return "PH1000";
        }




        #region[Property]

        /// <summary>
        /// Battery settings read from 10105 to 10116. Each is read-only and NotMapped, so it stays
        /// out of the entity's stored columns, and its DisplayFormat appends the unit shown.
        /// </summary>
        [Modbus(10105, dataConvertRatio: 0.01, readOnly: true)]
        [Display(Name = "Battery low voltage")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} V")]
        public double? BatteryLowVoltage { get; set; }


        [Modbus(10107, dataConvertRatio: 0.01, readOnly: true)]
        [Display(Name = "Battery High voltage")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} V")]
        public double? BatteryHighvoltage { get; set; }

        /// <summary>
        /// MaxChargerCurrent DYN_MaxChargerCurrent(10108)
        /// </summary>
        [Modbus(10108, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "Max charger current")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} A")]
        public short? MaxChargerCurrent { get; set; }


        /// <summary>
        /// Raw battery type code; Parse turns it into the BatteryType text using BatteryTypeArr.
        /// </summary>
        [Modbus(10110, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "Battery type")]
        [NotMapped]
        public short? BatteryTypeI { get; set; }


        /// <summary>
        /// Derived text with no Modbus attribute: Parse sets it, and NotMapped keeps it out of
        /// storage.
        /// </summary>
        [NotMapped]
        public string BatteryType
        {
            get { return _batteryType; }
            set
            {
                // String equality compares by value, so re-parsing the same code raises no
                // notification.
                if (value == _batteryType)
                {
                    return;
                }
                _batteryType = value;
                base.RaisePropertyChanged("BatteryType");
            }
        }


        /// <summary>
        /// Unlike the neighbouring settings, this one keeps a backing field and raises change
        /// notifications.
        /// </summary>
        [Modbus(10111, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "Battery AH")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} AH")]
        public short? BatteryAh
        {
            get => _batteryAh;
            set
            {
                if (value == _batteryAh) return;
                _batteryAh = value;
                RaisePropertyChanged();
            }
        }


        /// <summary>
        /// Registers 10114 to 10116 are battery voltage settings with ratio 0.01 and a V unit; as
        /// auto-properties they raise no notification when they change.
        /// </summary>
        [Modbus(10114, dataConvertRatio: 0.01, readOnly: true)]
        [Display(Name = "Battery Const Volt Charge Voltage")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} V")]
        public double? BatteryConstVoltChargeVoltage { get; set; }


        [Modbus(10115, dataConvertRatio: 0.01, readOnly: true)]
        [Display(Name = "Battery float Charge Voltage")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} V")]
        public double? BatteryFloatChargeVoltage { get; set; }


        [Modbus(10116, dataConvertRatio: 0.01, readOnly: true)]
        [Display(Name = "Battery stop DisCharge Voltage")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} V")]
        public double? BatteryStopDisChargeVoltage { get; set; }


        /// <summary>
        /// Raw work-state code; the persisted WorkState holds the text that Parse looks up in
        /// WorkStateArr.
        /// </summary>
        [Modbus(15205, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "Work State")]
        [NotMapped]
        public short? WorkStateI { get; set; }


        /// <summary>
        /// Live readings from 15206 onward carry Column orders starting at 5 and notify on change.
        /// Animation compares this voltage with its 35 V and 30 V battery thresholds.
        /// </summary>
        [Modbus(15206, dataConvertRatio: 0.1, readOnly: true)]
        [Display(Name = "Battery voltage")]
        [Column(Order = 5)]
        [DisplayFormat(DataFormatString = "{0} V")]
        public double? BatteryVoltage
        {
            get => _batteryVoltage;
            set
            {
                // Equals on a nullable double treats null as equal to null and NaN as equal to
                // NaN, so a repeated NaN reading raises no event, which == would not achieve.
                if (value.Equals(_batteryVoltage)) return;
                _batteryVoltage = value;
                RaisePropertyChanged();
            }
        }


        [Modbus(15207, dataConvertRatio: 0.1, readOnly: true)]
        [Display(Name = "Battery Current")]
        [Column(Order = 6)]
        [DisplayFormat(DataFormatString = "{0} A")]
        public double? BatteryCurrent
        {
            get => _batteryCurrent;
            set
            {
                if (value.Equals(_batteryCurrent)) return;
                _batteryCurrent = value;
                RaisePropertyChanged();
            }
        }


        /// <summary>
        /// Signed power: Animation maps positive values to Alarm and negative values to Active for
        /// the battery flow.
        /// </summary>
        [Modbus(15208, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "Battery Power")]
        [Column(Order = 7)]
        [DisplayFormat(DataFormatString = "{0} W")]
        public short? BatteryPower
        {
            get => _batteryPower;
            set
            {
                // Nullable short == is lifted: two nulls compare equal, while a null and a value
                // do not.
                if (value == _batteryPower) return;
                _batteryPower = value;
                RaisePropertyChanged();
            }
        }


        [Modbus(15209, dataConvertRatio: 0.1, readOnly: true)]
        [Display(Name = "Charger Temperature")]
        [Column(Order = 9)]
        [DisplayFormat(DataFormatString = "{0} ℃")]
        public double? ChargerTemperature
        {
            get => _chargerTemperature;
            set
            {
                if (value.Equals(_chargerTemperature)) return;
                _chargerTemperature = value;
                RaisePropertyChanged();
            }
        }


        /// <summary>
        /// Animation compares the PV1 and PV2 voltages with 100 V and 70 V to decide the PV state.
        /// </summary>
        [Modbus(15210, dataConvertRatio: 0.1, readOnly: true)]
        [Display(Name = "PV1 Voltage")]
        [Column(Order = 10)]
        [DisplayFormat(DataFormatString = "{0} V")]
        public double? Pv1Voltage
        {
            get => _pv1Voltage;
            set
            {
                if (value.Equals(_pv1Voltage)) return;
                _pv1Voltage = value;
                RaisePropertyChanged();
            }
        }


        /// <summary>
        /// PV currents use ratio 0.01, a finer step than the 0.1 used for the PV voltages.
        /// </summary>
        [Modbus(15211, dataConvertRatio: 0.01, readOnly: true)]
        [Display(Name = "PV1 Current")]
        [Column(Order = 11)]
        [DisplayFormat(DataFormatString = "{0} A")]
        public double? Pv1Current
        {
            get => _pv1Current;
            set
            {
                if (value.Equals(_pv1Current)) return;
                _pv1Current = value;
                RaisePropertyChanged();
            }
        }


        [Modbus(15212, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "PV1 Power")]
        [Column(Order = 12)]
        [DisplayFormat(DataFormatString = "{0} W")]
        public short? Pv1Power
        {
            get => _pv1Power;
            set
            {
                if (value == _pv1Power) return;
                _pv1Power = value;
                RaisePropertyChanged();
            }
        }


        [Modbus(15213, dataConvertRatio: 0.1, readOnly: true)]
        [Display(Name = "PV2 Voltage")]
        [Column(Order = 13)]
        [DisplayFormat(DataFormatString = "{0} V")]
        public double? Pv2Voltage
        {
            get => _pv2Voltage;
            set
            {
                if (value.Equals(_pv2Voltage)) return;
                _pv2Voltage = value;
                RaisePropertyChanged();
            }
        }


        [Modbus(15214, dataConvertRatio: 0.01, readOnly: true)]
        [Display(Name = "PV2 Current")]
        [Column(Order = 14)]
        [DisplayFormat(DataFormatString = "{0} A")]
        public double? Pv2Current
        {
            get => _pv2Current;
            set
            {
                if (value.Equals(_pv2Current)) return;
                _pv2Current = value;
                RaisePropertyChanged();
            }
        }


        [Modbus(15215, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "PV2 Power")]
        [Column(Order = 15)]
        [DisplayFormat(DataFormatString = "{0} W")]
        public short? Pv2Power
        {
            get => _pv2Power;
            set
            {
                if (value == _pv2Power) return;
                _pv2Power = value;
                RaisePropertyChanged();
            }
        }


        /// <summary>
        /// PV3 readings are NotMapped auto-properties with no backing field, so they are neither
        /// stored nor notified, and Animation does not read them.
        /// </summary>
        [Modbus(15216, dataConvertRatio: 0.1, readOnly: true)]
        [Display(Name = "PV3 Voltage")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} V")]
        public double? Pv3Voltage { get; set; }


        [Modbus(15217, dataConvertRatio: 0.01, readOnly: true)]
        [Display(Name = "PV3 Current")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} A")]
        public double? Pv3Current { get; set; }


        [Modbus(15218, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "PV3 Power")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} W")]
        public short? Pv3Power { get; set; }


        /// <summary>
        /// Total PV power; Animation only checks whether it is positive before showing PV flow.
        /// </summary>
        [Modbus(15219, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "PV Power")]
        [Column(Order = 16)]
        [DisplayFormat(DataFormatString = "{0} W")]
        public short? PvPower
        {
            get => _pvPower;
            set
            {
                if (value == _pvPower) return;
                _pvPower = value;
                RaisePropertyChanged();
            }
        }


        /// <summary>
        /// Bus voltage is stored at Column order 17 and is not used by Animation.
        /// </summary>
        [Modbus(15220, dataConvertRatio: 0.1, readOnly: true)]
        [Display(Name = "BUS voltage")]
        [Column(Order = 17)]
        [DisplayFormat(DataFormatString = "{0} V")]
        public double? BusVoltage
        {
            get => _busVoltage;
            set
            {
                if (value.Equals(_busVoltage)) return;
                _busVoltage = value;
                RaisePropertyChanged();
            }
        }


        [Modbus(15221, dataConvertRatio: 0.1, readOnly: true)]
        [Display(Name = "Inverter voltage")]
        [Column(Order = 22)]
        [DisplayFormat(DataFormatString = "{0} V")]
        public double? InverterVoltage
        {
            get => _inverterVoltage;
            set
            {
                if (value.Equals(_inverterVoltage)) return;
                _inverterVoltage = value;
                RaisePropertyChanged();
            }
        }


        [Modbus(15222, dataConvertRatio: 0.1, readOnly: true)]
        [Display(Name = "Inverter Current")]
        [Column(Order = 23)]
        [DisplayFormat(DataFormatString = "{0} A")]
        public double? InverterCurrent
        {
            get => _inverterCurrent;
            set
            {
                if (value.Equals(_inverterCurrent)) return;
                _inverterCurrent = value;
                RaisePropertyChanged();
            }
        }


        /// <summary>
        /// Apparent power is shown with a VAR unit, the same unit as the reactive power below.
        /// </summary>
        [Modbus(15223, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "Apparent power")]
        [Column(Order = 24)]
        [DisplayFormat(DataFormatString = "{0} VAR")]
        public short? SInverter
        {
            get => _sInverter;
            set
            {
                if (value == _sInverter) return;
                _sInverter = value;
                RaisePropertyChanged();
            }
        }


        [Modbus(15224, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "Reactive Power")]
        [Column(Order = 25)]
        [DisplayFormat(DataFormatString = "{0} VAR")]
        public short? Qinverter
        {
            get => _qinverter;
            set
            {
                if (value == _qinverter) return;
                _qinverter = value;
                RaisePropertyChanged();
            }
        }


        [Modbus(15225, dataConvertRatio: 0.1, readOnly: true)]
        [Display(Name = "Load Current")]
        [Column(Order = 26)]
        [DisplayFormat(DataFormatString = "{0} A")]
        public double? LoadCurrent
        {
            get => _loadCurrent;
            set
            {
                if (value.Equals(_loadCurrent)) return;
                _loadCurrent = value;
                RaisePropertyChanged();
            }
        }


        /// <summary>
        /// Animation compares this with 50 W to set both the load state and the load flow.
        /// </summary>
        [Modbus(15226, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "Load Power")]
        [Column(Order = 27)]
        [DisplayFormat(DataFormatString = "{0} W")]
        public short? LoadPower
        {
            get => _loadPower;
            set
            {
                if (value == _loadPower) return;
                _loadPower = value;
                RaisePropertyChanged();
            }
        }


        /// <summary>
        /// Grid phase voltages are NotMapped; only VgirdR has a backing field, and it feeds
        /// Animation's 110 V and 80 V utility thresholds.
        /// </summary>
        [Modbus(15227, dataConvertRatio: 0.1, readOnly: true)]
        [Display(Name = "Vgird_R(V)")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} V")]
        public double? VgirdR
        {
            get => _vgirdR;
            set
            {
                if (value.Equals(_vgirdR)) return;
                _vgirdR = value;
                RaisePropertyChanged();
            }
        }


        [Modbus(15228, dataConvertRatio: 0.1, readOnly: true)]
        [Display(Name = "Vgird_S(V)")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} V")]
        public double? VgirdS { get; set; }


        [Modbus(15229, dataConvertRatio: 0.1, readOnly: true)]
        [Display(Name = "Vgird_T(V)")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} V")]
        public double? VgirdT { get; set; }


        /// <summary>
        /// IgirdR notifies on change, while the S and T currents below are plain auto-properties.
        /// </summary>
        [Modbus(15230, dataConvertRatio: 0.1, readOnly: true)]
        [Display(Name = "Igird_R(A)")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} A")]
        public double? IgirdR
        {
            get => _igirdR;
            set
            {
                if (value.Equals(_igirdR)) return;
                _igirdR = value;
                RaisePropertyChanged();
            }
        }


        [Modbus(15231, dataConvertRatio: 0.1, readOnly: true)]
        [Display(Name = "Igird_S(A)")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} A")]
        public double? IgirdS { get; set; }


        [Modbus(15232, dataConvertRatio: 0.1, readOnly: true)]
        [Display(Name = "Igird_T(A)")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} A")]
        public double? IgirdT { get; set; }


        /// <summary>
        /// Signed grid power; Animation shows positive values as an Active flow and negative values
        /// as Alarm.
        /// </summary>
        [Modbus(15233, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "Grid Power")]
        [Column(Order = 28)]
        [DisplayFormat(DataFormatString = "{0} W")]
        public short? GridPower
        {
            get => _gridPower;
            set
            {
                if (value == _gridPower) return;
                _gridPower = value;
                RaisePropertyChanged();
            }
        }


        /// <summary>
        /// Grid frequency uses ratio 0.01 with an Hz unit and is stored at Column order 29.
        /// </summary>
        [Modbus(15234, dataConvertRatio: 0.01, readOnly: true)]
        [Display(Name = "Grid Frequency")]
        [Column(Order = 29)]
        [DisplayFormat(DataFormatString = "{0} Hz")]
        public double? GridFrequency
        {
            get => _gridFrequency;
            set
            {
                if (value.Equals(_gridFrequency)) return;
                _gridFrequency = value;
                RaisePropertyChanged();
            }
        }


        /// <summary>
        /// Raw hardware version number; Parse builds HarderwareVersionStr from it by prefixing "V"
        /// and inserting a dot.
        /// </summary>
        [Modbus(20004, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "Hardware version")]
        [NotMapped]
        public short? Hardwareversion { get; set; }


        [Display(Name = "Hardware version")]
        [NotMapped]
        public string HarderwareVersionStr
        {
            get { return _harderwareVersionStr; }
            set
            {
                if (value == _harderwareVersionStr)
                {
                    return;
                }
                _harderwareVersionStr = value;
                base.RaisePropertyChanged("HarderwareVersionStr");
            }
        }


        /// <summary>
        /// Raw software version; Parse formats it through Ph1000SoftVerson into SoftwareVersionStr.
        /// </summary>
        [Modbus(20005, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "Software version")]
        [NotMapped]
        public short? Softwareversion { get; set; }



        [Modbus(20039, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "DC MPPT Mode Set")]
        [NotMapped]
        public short? DCMPPTModeSet { get; set; }


        [Display(Name = "Software version")]
        [NotMapped]
        public string SoftwareVersionStr
        {
            get { return _softwareVersionStr; }
            set
            {
                if (value == _softwareVersionStr)
                {
                    return;
                }
                _softwareVersionStr = value;
                base.RaisePropertyChanged("SoftwareVersionStr");
            }
        }

        /// <summary>
        /// Persisted at Column order 3 as text, while the numeric WorkStateI stays NotMapped.
        /// </summary>
        [Column(Order = 3)]
        public string WorkState
        {
            get { return _workState; }
            set
            {
                if (value == _workState)
                {
                    return;
                }
                _workState = value;
                base.RaisePropertyChanged("WorkState");
            }
        }

        /// <summary>
        /// First of five consecutive registers, 25206 to 25210, with readOnly false; Parse combines
        /// all five into InternalSoftwareVersionStr.
        /// </summary>
        [Modbus(25206, dataConvertRatio: 1, readOnly: false)]
        [NotMapped]
        public ushort? InternalSoftwareVersion1 { get; set; }

        [Modbus(25207, dataConvertRatio: 1, readOnly: false)]
        [NotMapped]
        public ushort? InternalSoftwareVersion2 { get; set; }

        [Modbus(25208, dataConvertRatio: 1, readOnly: false)]
        [NotMapped]
        public ushort? InternalSoftwareVersion3 { get; set; }

        [Modbus(25209, dataConvertRatio: 1, readOnly: false)]
        [NotMapped]
        public ushort? InternalSoftwareVersion4 { get; set; }

        [Modbus(25210, dataConvertRatio: 1, readOnly: false)]
        [NotMapped]
        public ushort? InternalSoftwareVersion5 { get; set; }

        /// <summary>
        /// Carries neither NotMapped nor a Column order; Parse sets it from the five registers
        /// above.
        /// </summary>
        public string InternalSoftwareVersionStr
        {
            get { return _internalSoftwareVersionStr; }
            set
            {
                if (value == _internalSoftwareVersionStr)
                {
                    return;
                }
                _internalSoftwareVersionStr = value;
                base.RaisePropertyChanged("InternalSoftwareVersionStr");
            }
        }

        /// <summary>
        /// Percentage reading stored at Column order 30; unlike most live readings it is marked
        /// readOnly false.
        /// </summary>
        [Modbus(25212, dataConvertRatio: 1, readOnly: false)]
        [Display(Name = "Active Power Read")]
        [Column(Order = 30)]
        [DisplayFormat(DataFormatString = "{0} %")]
        public ushort? ActivePowerRead
        {
            get => _activePowerRead;
            set
            {
                if (value == _activePowerRead) return;
                _activePowerRead = value;
                RaisePropertyChanged();
            }
        }


        /// <summary>
        /// Inverter temperature uses ratio 0.1 and a ℃ unit, like the charger temperature at 15209.
        /// </summary>
        [Modbus(25233, dataConvertRatio: 0.1, readOnly: true)]
        [Display(Name = "Inverter Temperature")]
        [Column(Order = 31)]
        [DisplayFormat(DataFormatString = "{0} ℃")]
        public double? InverterTemperature
        {
            get => _inverterTemperature;
            set
            {
                if (value.Equals(_inverterTemperature)) return;
                _inverterTemperature = value;
                RaisePropertyChanged();
            }
        }


        /// <summary>
        /// High half of the lifetime recharge count. It is NotMapped because only the combined
        /// TotalRechargeEnergy string is stored, even though its DisplayFormat still shows KWH.
        /// </summary>
        [Modbus(25245, dataConvertRatio: 1, readOnly: false)]
        [Display(Name = "Total Recharge Energy high")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} KWH")]
        public int? TotalRechargeEnergyHigh { get; set; }

        [Modbus(25246, dataConvertRatio: 1, readOnly: false)]
        [Display(Name = "Total Recharge Energy low")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} KWH")]
        public int? TotalRechargeEnergyLow { get; set; }

        /// <summary>
        /// Combined total stored at Column order 20; Parse assigns it only when both halves are
        /// non-null.
        /// </summary>
        [Display(Name = "Total Recharge Energy")]
        [Column(Order = 20)]
        [DisplayFormat(DataFormatString = "{0} KWH")]
        public string TotalRechargeEnergy
        {
            get => _totalRechargeEnergy;
            set
            {
                if (value == _totalRechargeEnergy) return;
                _totalRechargeEnergy = value;
                RaisePropertyChanged();
            }
        }


        /// <summary>
        /// Registers 25247 and 25248 form the discharge pair that Parse joins into
        /// TotalDischargeEnergy.
        /// </summary>
        [Modbus(25247, dataConvertRatio: 1, readOnly: false)]
        [Display(Name = "Total Discharge Energy high")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} KWH")]
        public int? TotalDischargeEnergyHigh { get; set; }

        [Modbus(25248, dataConvertRatio: 1, readOnly: false)]
        [Display(Name = "Total Discharge Energy low")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} KWH")]
        public int? TotalDischargeEnergyLow { get; set; }

        [Display(Name = "Total Discharge Energy")]
        [Column(Order = 21)]
        [DisplayFormat(DataFormatString = "{0} KWH")]
        public string TotalDischargeEnergy
        {
            get => _totalDischargeEnergy;
            set
            {
                if (value == _totalDischargeEnergy) return;
                _totalDischargeEnergy = value;
                RaisePropertyChanged();
            }
        }



        /// <summary>
        /// Registers 25251 and 25252 form the sell pair, joined into TotalSellEnergy at Column
        /// order 34.
        /// </summary>
        [Modbus(25251, dataConvertRatio: 1, readOnly: false)]
        [Display(Name = "Total Sell Energy high")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} KWH")]
        public int? TotalSellEnergyHigh { get; set; }

        [Modbus(25252, dataConvertRatio: 1, readOnly: false)]
        [Display(Name = "Total Sell Energy low")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} KWH")]
        public int? TotalSellEnergyLow { get; set; }

        [Display(Name = "Total Sell Energy")]
        [Column(Order = 34)]
        [DisplayFormat(DataFormatString = "{0} KWH")]
        public string TotalSellEnergy
        {
            get => _totalSellEnergy;
            set
            {
                if (value == _totalSellEnergy) return;
                _totalSellEnergy = value;
                RaisePropertyChanged();
            }
        }


        /// <summary>
        /// Registers 25257 and 25258 form the generated-energy pair, joined into
        /// TotalGenerateEnergy at Column order 35.
        /// </summary>
        [Modbus(25257, dataConvertRatio: 1, readOnly: false)]
        [Display(Name = "Total Generate Energy  high")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} KWH")]
        public int? TotalGenerateEnergyHigh { get; set; }

        [Modbus(25258, dataConvertRatio: 1, readOnly: false)]
        [Display(Name = "Total Generate Energy  low")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} KWH")]
        public int? TotalGenerateEnergyLow { get; set; }

        [Display(Name = "Total Generate Energy")]
        [Column(Order = 35)]
        [DisplayFormat(DataFormatString = "{0} KWH")]
        public string TotalGenerateEnergy
        {
            get => _totalGenerateEnergy;
            set
            {
                if (value == _totalGenerateEnergy) return;
                _totalGenerateEnergy = value;
                RaisePropertyChanged();
            }
        }


        /// <summary>
        /// Low word of the fault bits; Parse places Errormessage2 before it when it builds the hex
        /// string.
        /// </summary>
        [Modbus(25261, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "Error message 1")]
        [NotMapped]
        public short? Errormessage1 { get; set; }

        /// <summary>
        /// High word of the fault bits; it is combined with Errormessage1 into one eight-digit hex
        /// string.
        /// </summary>
        [Modbus(25262, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "Error message 2")]
        [NotMapped]
        public short? Errormessage2 { get; set; }



        /// <summary>
        /// Non-nullable, so before any read it is 0 and Parse leaves WarningMessage empty.
        /// </summary>
        [Modbus(25265, dataConvertRatio: 1, readOnly: false)]
        [NotMapped]
        public ushort WarningMessage1 { get; set; }

        /// <summary>
        /// Stored at Column order 4. Parse assigns it on every call, and it is an empty string when
        /// both error registers are zero.
        /// </summary>
        [Display(Name = "Error message")]
        [Column(Order = 4)]
        public string ErrorMessage
        {
            get => _errorMessage;
            set
            {

                if (value == _errorMessage) return;

                _errorMessage = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Warning text set by Parse; unlike ErrorMessage it has no Column order.
        /// </summary>
        public string WarningMessage
        {
            get { return _warningMessage; }
            set
            {
                if (value == _warningMessage)
                {
                    return;
                }
                _warningMessage = value;
                base.RaisePropertyChanged("WarningMessage");
            }
        }


        [Modbus(25264, dataConvertRatio: 1, readOnly: false)]
        [NotMapped]
        [DisplayFormat(DataFormatString = "0s")]
        [Display(Name = "Connect Time display")]
        public ushort? ConnectTime
        {
            get => _connectTime;
            set
            {
                if (value == _connectTime) return;
                _connectTime = value;
                RaisePropertyChanged();
            }
        }


        /// <summary>
        /// State of charge is read with ratio 1 into a double, shown with a % unit, and stored at
        /// Column order 8.
        /// </summary>
        [Modbus(25274, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "Battery SOC")]
        [Column(Order = 8)]
        [DisplayFormat(DataFormatString = "{0} %")]
        public double? BatterySoc
        {
            get => _batterySoc;
            set
            {
                if (value.Equals(_batterySoc)) return;
                _batterySoc = value;
                RaisePropertyChanged();
            }
        }


        /// <summary>
        /// Daily totals are single registers scaled by 0.1 and stored directly as numbers, unlike
        /// the lifetime totals, which are two-register strings.
        /// </summary>
        [Modbus(25329, dataConvertRatio: 0.1, readOnly: true)]
        [Display(Name = "Daily Sell Energy")]
        [Column(Order = 32)]
        [DisplayFormat(DataFormatString = "{0} KWH")]
        public double? DailySellEnergy
        {
            get => _dailySellEnergy;
            set
            {
                if (value.Equals(_dailySellEnergy)) return;
                _dailySellEnergy = value;
                RaisePropertyChanged();
            }
        }

        [Modbus(25330, dataConvertRatio: 0.1, readOnly: true)]
        [Display(Name = "Daily Generate Energy")]
        [Column(Order = 33)]
        [DisplayFormat(DataFormatString = "{0} KWH")]
        public double? DailyGenerateEnergy
        {
            get => _dailyGenerateEnergy;
            set
            {
                if (value.Equals(_dailyGenerateEnergy)) return;
                _dailyGenerateEnergy = value;
                RaisePropertyChanged();
            }
        }

        [Modbus(25331, dataConvertRatio: 0.1, readOnly: true)]
        [Display(Name = "Daily Recharge Energy")]
        [Column(Order = 18)]
        [DisplayFormat(DataFormatString = "{0} KWH")]
        public double? DailyRechargeEnergy
        {
            get => _dailyRechargeEnergy;
            set
            {
                if (value.Equals(_dailyRechargeEnergy)) return;
                _dailyRechargeEnergy = value;
                RaisePropertyChanged();
            }
        }

        [Modbus(25332, dataConvertRatio: 0.1, readOnly: true)]
        [Display(Name = "Daily Discharge Energy")]
        [Column(Order = 19)]
        [DisplayFormat(DataFormatString = "{0} KWH")]
        public double? DailyDischargeEnergy
        {
            get => _dailyDischargeEnergy;
            set
            {
                if (value.Equals(_dailyDischargeEnergy)) return;
                _dailyDischargeEnergy = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Raw charge-status code; Parse looks it up in BatteryChargeStatusArr to fill
        /// BatteryChargeStatus.
        /// </summary>
        [Modbus(25355, dataConvertRatio: 1, readOnly: true)]
        [NotMapped]
        public short? BatteryChargeStatusI { get; set; }


        /// <summary>
        /// Text form of the charge status, set by Parse from the code above.
        /// </summary>
        public string BatteryChargeStatus
        {
            get { return _batteryChargeStatus; }
            set
            {
                if (value == _batteryChargeStatus)
                {
                    return;
                }
                _batteryChargeStatus = value;
                base.RaisePropertyChanged("BatteryChargeStatus");
            }
        }


        /// <summary>
        /// Battery reconnect time from 25356; it notifies on change, unlike the plain
        /// auto-properties around it.
        /// </summary>
        [Modbus(25356, dataConvertRatio: 1, readOnly: true)]
        [NotMapped]
        public short? BatteryReconnectTime
        {
            get => _batteryReconnectTime;
            set
            {
                if (value == _batteryReconnectTime) return;
                _batteryReconnectTime = value;
                RaisePropertyChanged();
            }
        }



        /// <summary>
        /// DYN inverter charger from grid(20106)              from 0-Disable ,1-Enable
        /// </summary>
        [Modbus(20106, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "Inverter charger from grid enable")]
        [NotMapped]
        public short? InverterChargerFromGridEnable
        {
            get => _inverterChargerFromGridEnable;
            set
            {
                if (value == _inverterChargerFromGridEnable) return;
                _inverterChargerFromGridEnable = value;
                RaisePropertyChanged();
            }
        }


        /// <summary>
        /// DYN_Grid Power (20108)
        /// </summary>
        [Modbus(20108, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "Inverter discharger to grid enable")]
        [NotMapped]
        public short? InverterdDisChargerToGridEnable { get; set; }



        /// <summary>
        /// Energy use mode code at 10113; it is listed in AffectAddress and held as a raw short.
        /// </summary>
        [Modbus(10113, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "Energy use mode")]
        [NotMapped]
        public short? EnergyUseMode { get; set; }


        /// <summary>
        /// DYN Charger Start Time(20133)
        /// </summary>
        [Modbus(20133, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "Charger Start Time")]
        [NotMapped]
        public short? ChargerStartTime { get; set; }

        /// <summary>
        /// DYN Charger End Time(20134)
        /// </summary>
        [Modbus(20134, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "Charger End Time")]
        [NotMapped]
        public short? ChargerEndTime { get; set; }


        /// <summary>
        /// DYN Zero Export(20135)
        /// </summary>
        [Modbus(20135, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "anti-reflux")]
        [NotMapped]
        public short? AntiReflux { get; set; }

        /// <summary>
        /// DYN Bypass(20136)
        /// </summary>
        [Modbus(20136, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "Bypass")]
        [NotMapped]
        public short? Bypass { get; set; }


        /// <summary>
        /// DYN Discharger Start Time1(20137)
        /// </summary>
        [Modbus(20137, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "Discharger Start Time 1")]
        [NotMapped]
        public short? DischargerStartTime { get; set; }

        /// <summary>
        /// DYN Discharger End Time 1(20138)
        /// </summary>
        [Modbus(20138, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "Discharger End Time 1")]
        [NotMapped]
        public short? DischargerEndTime { get; set; }

        /// <summary>
        /// Second discharge-to-grid flag at 20139, placed between the first discharge window
        /// (20137, 20138) and the second (20140, 20141).
        /// </summary>
        [Modbus(20139, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "Inverter discharger to grid enable 2")]
        [NotMapped]
        public short? InverterDischargerToGridEnable2 { get; set; }


        /// <summary>
        /// DYN Discharger Start Time 2(20140)
        /// </summary>
        [Modbus(20140, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "Discharger Start Time 2")]
        [NotMapped]
        public short? DischargerStartTime2 { get; set; }

        /// <summary>
        /// DYN Discharger End Time 2(20141)
        /// </summary>
        [Modbus(20141, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "Discharger End Time 2")]
        [NotMapped]
        public short? DischargerEndTime2 { get; set; }

        /// <summary>
        /// DYN_RTC_Year(20201)
        /// </summary>
        [Modbus(20201, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "Year")]
        [NotMapped]
        public short? Year { get; set; }

        /// <summary>
        /// DYN_RTC_Month(20202)
        /// </summary>
        [Modbus(20202, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "Month")]
        [NotMapped]
        public short? Month { get; set; }

        /// <summary>
        /// DYN_RTC_Day(20203)
        /// </summary>
        [Modbus(20203, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "Day")]
        [NotMapped]
        public short? Day { get; set; }

        /// <summary>
        /// DYN_RTC_Hour(20205)
        /// </summary>
        [Modbus(20205, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "Hour")]
        [NotMapped]
        public short? Hour { get; set; }

        /// <summary>
        /// DYN_RTC_Minute(20206)
        /// </summary>
        [Modbus(20206, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "Minutes")]
        [NotMapped]
        public short? Minutes { get; set; }

        /// <summary>
        /// DYN_RTC_Second(20207)
        /// </summary>
        [Modbus(20207, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "Seconds")]
        [NotMapped]
        public short? Seconds { get; set; }


        /// <summary>
        /// Run/stop register 20211, held as a raw code.
        /// </summary>
        [Modbus(20211, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "Inverter Run/Stop")]
        [NotMapped]
        public short? InverterRunStop { get; set; }


        /// <summary>
        /// First of three serial-number registers; Parse pads each one to five digits and joins
        /// them in high, middle, low order into SerialNumber.
        /// </summary>
        [Modbus(20001, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "The type of machine Serial number High")]
        [NotMapped]
        public short? SerialnumberHigh { get; set; }

        [Modbus(20002, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "Serial number Middle")]
        [NotMapped]
        public short? SerialnumberMiddle { get; set; }

        [Modbus(20003, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "Serial number LOW")]
        [NotMapped]
        public short? SerialnumberLow { get; set; }

        /// <summary>
        /// Stored at Column order 2; it is "" when any of the three parts is null.
        /// </summary>
        [Display(Name = "Serial number")]
        [Column(Order = 2)]
        public string SerialNumber
        {
            get => _serialNumber;
            set
            {
                if (value == _serialNumber) return;
                _serialNumber = value;
                RaisePropertyChanged();
            }
        }



        /// <summary>
        /// DYN_Gridtie(20161)
        /// </summary>
        [Modbus(20161, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "Gridtie Safety type")]
        [NotMapped]
        public short? GridTieSafetyType { get; set; }


        /// <summary>
        /// DYN_GridLVPSlowProValue(20165)
        /// </summary>
        [Modbus(20165, dataConvertRatio: 0.1, readOnly: true)]
        [Display(Name = "Grid LVP Slow Protetion Value")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} V")]
        public double? GridLvpSlowProtetionValue { get; set; }

        /// <summary>
        /// DYN_GridLVPSlowProTime(20166)
        /// </summary>
        [Modbus(20166, dataConvertRatio: 20, readOnly: false)]
        [Display(Name = "Grid LVP Slow Protetion Time")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} ms")]
        public uint? GridLvpSlowProtetionTime { get; set; }



        /// <summary>
        /// DYN_GridOVPSlowProValue(20167)
        /// </summary>
        [Modbus(20167, dataConvertRatio: 0.1, readOnly: true)]
        [Display(Name = "Grid OVP Slow Protetion Value")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} V")]
        public double? GridOvpSlowProtetionValue { get; set; }

        /// <summary>
        /// DYN_GridOVPSlowProTime(20168)
        /// </summary>
        [Modbus(20168, dataConvertRatio: 20, readOnly: false)]
        [Display(Name = "Grid OVP Slow Protetion Time")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} ms")]
        public uint? GridOvpSlowProtetionTime { get; set; }



        /// <summary>
        /// DYN_GridLVPFastProValue(20169)
        /// </summary>
        [Modbus(20169, dataConvertRatio: 0.1, readOnly: true)]
        [Display(Name = "Grid LVP Fast Protetion Value")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} V")]
        public double? GridLvpFastProtetionValue { get; set; }

        /// <summary>
        /// DYN_GridLVPFastProTime(20170)
        /// </summary>
        [Modbus(20170, dataConvertRatio: 20, readOnly: false)]
        [Display(Name = "Grid LVP Fast Protetion Time")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} ms")]
        public uint? GridLvpFastProtetionTime { get; set; }



        /// <summary>
        /// DYN_GridOVPFastProValue(20171)
        /// </summary>
        [Modbus(20171, dataConvertRatio: 0.1, readOnly: true)]
        [Display(Name = "Grid OVP Fast Protetion Value")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} V")]
        public double? GridOvpFastProtetionValue { get; set; }

        /// <summary>
        /// DYN_GridOVPFastProTime(20172)
        /// </summary>
        [Modbus(20172, dataConvertRatio: 20, readOnly: false)]
        [Display(Name = "Grid OVP Fast Protetion Time")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} ms")]
        public uint? GridOvpFastProtetionTime { get; set; }



        /// <summary>
        /// DYN_FrequencyLFPSlowProValue(20173)
        /// </summary>
        [Modbus(20173, dataConvertRatio: 0.01, readOnly: true)]
        [Display(Name = "Frequency LFP Slow Protection Value")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} Hz")]
        public double? FrequencyLfpSlowProtectionValue { get; set; }

        /// <summary>
        /// DYN_FrequencyLFPSlowProTime(20174)
        /// </summary>
        [Modbus(20174, dataConvertRatio: 20, readOnly: false)]
        [Display(Name = "Frequency  LFP Slow Protection Time")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} ms")]
        public uint? FrequencyLfpSlowProtectionTime { get; set; }



        /// <summary>
        /// DYN_FrequencyOFPSlowProValue(20175)
        /// </summary>
        [Modbus(20175, dataConvertRatio: 0.01, readOnly: true)]
        [Display(Name = "Frequency OFP Slow Protection Value")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} Hz")]
        public double? FrequencyOfpSlowProtectionValue { get; set; }

        /// <summary>
        /// DYN_FrequencyOFPSlowProTime(20176)
        /// </summary>
        [Modbus(20176, dataConvertRatio: 20, readOnly: false)]
        [Display(Name = "Frequency  OFP Slow Protection Time")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} ms")]
        public uint? FrequencyOfpSlowProtectionTime { get; set; }



        /// <summary>
        /// DYN_FrequencyLFPFastProValue(20177)
        /// </summary>
        [Modbus(20177, dataConvertRatio: 0.01, readOnly: true)]
        [Display(Name = "Frequency LFP Fast Protection Value")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} Hz")]
        public double? FrequencyLfpFastProtectionValue { get; set; }

        /// <summary>
        /// DYN_FrequencyLFPFastProTime(20178)
        /// </summary>
        [Modbus(20178, dataConvertRatio: 20, readOnly: false)]
        [Display(Name = "Frequency  LFP Fast Protection Time")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} ms")]
        public uint? FrequencyLfpFastProtectionTime { get; set; }



        /// <summary>
        /// DYN_FrequencyOFPFastProValue(20179)
        /// </summary>
        [Modbus(20179, dataConvertRatio: 0.01, readOnly: true)]
        [Display(Name = "Frequency OFP Fast Protection Value")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} Hz")]
        public double? FrequencyOfpFastProtectionValue { get; set; }

        /// <summary>
        /// DYN_FrequencyOFPFastProTime(20180)
        /// </summary>
        [Modbus(20180, dataConvertRatio: 20, readOnly: false)]
        [Display(Name = "Frequency  OFP Fast Protection Time")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} ms")]
        public uint? FrequencyOfpFastProtectionTime { get; set; }



        /// <summary>
        /// DYN_ReTri_On_Time(20183)
        /// </summary>
        [Modbus(20183, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "Reconnect Time")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} s")]
        public short? ReconnectTime
        {
            // ReconnectTime notifies on change, unlike the protection settings around it, which
            // are auto-properties.
            get => _reconnectTime;
            set
            {
                if (value == _reconnectTime) return;
                _reconnectTime = value;
                RaisePropertyChanged();
            }
        }


        /// <summary>
        /// DYN_StartDelayTime(20184)
        /// </summary>
        [Modbus(20184, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "Start delay time ")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} s")]
        public short? StartdelayTime { get; set; }


        /// <summary>
        /// DYN_QCharacerCurve_StartValue(20185)
        /// </summary>
        [Modbus(20185, dataConvertRatio: 0.1, readOnly: true)]
        [Display(Name = "Q-U Characteristic Curve Start point")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} V")]
        public double? QuCharacteristicCurveStartPoint { get; set; }


        /// <summary>
        /// Held as a raw short code from 20189.
        /// </summary>
        [Modbus(20189, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "Local control")]
        [NotMapped]
        public short? LocalControl { get; set; }



        [Modbus(20190, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "PF Characteristic Curve")]
        [NotMapped]
        public short? PfCharacteristicCurve { get; set; }



        [Modbus(20191, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "Output Q Mode")]
        [NotMapped]
        public short? OutputQMode { get; set; }


        /// <summary>
        /// Percentage setting read from 20192 as a raw short.
        /// </summary>
        [Modbus(20192, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "Active Power Setting")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} %")]
        public short? ActivePowerSetting { get; set; }


        [Modbus(20193, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "Reactive Power Setting")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} VAR")]
        public short? ReactivePowerSetting { get; set; }


        /// <summary>
        /// Power factor setting with ratio 0.001, a finer step than the 0.01 used by the frequency
        /// settings.
        /// </summary>
        [Modbus(20194, dataConvertRatio: 0.001, readOnly: true)]
        [Display(Name = "PF Setting")]
        [NotMapped]
        public double? PfSetting { get; set; }


        /// <summary>
        /// Connection window: the voltage limits at 20195 and 20196 use ratio 0.1, and the
        /// frequency limits at 20197 and 20198 use 0.01.
        /// </summary>
        [Modbus(20195, dataConvertRatio: 0.1, readOnly: true)]
        [Display(Name = "Connect Vac Low")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} V")]
        public double? ConnectVacLow { get; set; }


        [Modbus(20196, dataConvertRatio: 0.1, readOnly: true)]
        [Display(Name = "Connect Vac High")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} V")]
        public double? ConnectVacHigh { get; set; }



        [Modbus(20197, dataConvertRatio: 0.01, readOnly: true)]
        [Display(Name = "Connect Fac Low")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} Hz")]
        public double? ConnectFacLow { get; set; }




        [Modbus(20198, dataConvertRatio: 0.01, readOnly: true)]
        [Display(Name = "Connect Fac High")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} Hz")]
        public double? ConnectFacHigh { get; set; }


        [Modbus(20199, dataConvertRatio: 0.1, readOnly: true)]
        [Display(Name = "Grid OVP 10min Average")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} V")]
        public double? GridOvp10MinAverage { get; set; }




        /// <summary>
        /// Time settings with ratio 20 are uint? with readOnly false and a ms unit, while their
        /// paired voltage or frequency limits are read-only doubles.
        /// </summary>
        [Modbus(20200, dataConvertRatio: 20, readOnly: false)]
        [Display(Name = "Grid OVP 10min Average protection time")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} ms")]
        public uint? GridOvp10MinAverageprotectiontime { get; set; }



        /// <summary>
        /// Raw code from 20213, held as a short.
        /// </summary>
        [Modbus(20213, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "Remove the accumulated data")]
        [NotMapped]
        public short? Removetheaccumulateddata { get; set; }



        [Modbus(20215, dataConvertRatio: 0.01, readOnly: true)]
        [Display(Name = "Limitation Power start frequency")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} Hz")]
        public double? LimitationPowerStartFrequency { get; set; }



        [Modbus(20216, dataConvertRatio: 0.01, readOnly: true)]
        [Display(Name = "Power return frequency")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} Hz")]
        public double? PowerReturnFrequency { get; set; }




        [Modbus(20217, dataConvertRatio: 0.1, readOnly: true)]
        [Display(Name = "Power return gradient")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} %")]
        public double? PowerReturnGradient { get; set; }

        [Modbus(20218, dataConvertRatio: 0.1, readOnly: true)]
        [Display(Name = "Statism s")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} %")]
        public double? Statisms { get; set; }


        /// <summary>
        /// Delay time with ratio 0.05 and a seconds unit.
        /// </summary>
        [Modbus(20219, dataConvertRatio: 0.05, readOnly: true)]
        [Display(Name = "Power Limitation delay time")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} s")]
        public double? PowerLimitationdelaytime { get; set; }




        /// <summary>
        /// Registers 10275 to 10289 carry no Display name or format and are kept as raw NotMapped
        /// values.
        /// </summary>
        [Modbus(10275, dataConvertRatio: 0.01, readOnly: true)]
        [NotMapped]
        public double? UsPowerIncRate { get; set; }

        [Modbus(10276, dataConvertRatio: 0.01, readOnly: true)]
        [NotMapped]
        public double? UsPowerDecRate { get; set; }

        [Modbus(10277, dataConvertRatio: 0.1, readOnly: true)]
        [NotMapped]
        public double? UsPowerDecGridVolt1 { get; set; }

        [Modbus(10278, dataConvertRatio: 0.1, readOnly: true)]
        [NotMapped]
        public double? UsPowerDecGridVolt2 { get; set; }

        [Modbus(10279, dataConvertRatio: 0.1, readOnly: true)]
        [NotMapped]
        public double? UsPowerDecGridVolt3 { get; set; }

        [Modbus(10280, dataConvertRatio: 0.1, readOnly: true)]
        [NotMapped]
        public double? UsPowerDecGridVolt4 { get; set; }

        [Modbus(10281, dataConvertRatio: 0.01, readOnly: true)]
        [NotMapped]
        public double? UsPowerDecGridFreqStop { get; set; }

        [Modbus(10282, dataConvertRatio: 0.01, readOnly: true)]
        [NotMapped]
        public double? UsBatPowerDecGridFreqStop { get; set; }


        [Modbus(10283, dataConvertRatio: 0.001, readOnly: true)]
        [NotMapped]
        public double? SReactivePowerPfcUrePfSet { get; set; }

        [Modbus(10284, dataConvertRatio: 0.001, readOnly: true)]
        [NotMapped]
        public double? SReactivePowerPfCurvePer1 { get; set; }


        [Modbus(10285, dataConvertRatio: 0.001, readOnly: true)]
        [NotMapped]
        public double? SReactivePowerPfCurvePer2 { get; set; }

        [Modbus(10286, dataConvertRatio: 0.001, readOnly: true)]
        [NotMapped]
        public double? SReactivePowerPfCurvePer3 { get; set; }

        [Modbus(10287, dataConvertRatio: 0.001, readOnly: true)]
        [NotMapped]
        public double? SReactivePowerPfCurvePer4 { get; set; }




        /// <summary>
        /// Ratio 0.0001, the finest scale used in this class.
        /// </summary>
        [Modbus(10288, dataConvertRatio: 0.0001, readOnly: true)]
        [NotMapped]
        public double? UsReactivePowerQPerSet { get; set; }

        [Modbus(10289, dataConvertRatio: 1, readOnly: true)]
        [NotMapped]
        public short? FBatPowerDecPerCmdSet { get; set; }




        /// <summary>
        /// From here on the properties are non-nullable shorts, so before any read they hold 0, not
        /// null.
        /// </summary>
        [Modbus(20163, dataConvertRatio: 1, readOnly: true)]
        [NotMapped]
        public short EnableSpi { get; set; }


        /// <summary>
        /// Registers 25333 to 25342 form one consecutive block of raw short values.
        /// </summary>
        [Modbus(25333, dataConvertRatio: 1, readOnly: true)]
        [NotMapped]
        public short Process { get; set; }


        [Modbus(25334, dataConvertRatio: 1, readOnly: true)]
        [NotMapped]
        public short TestStep { get; set; }


        [Modbus(25335, dataConvertRatio: 1, readOnly: true)]
        [NotMapped]
        public short TimeCount { get; set; }


        [Modbus(25336, dataConvertRatio: 1, readOnly: true)]
        [NotMapped]
        public short VfValue { get; set; }


        [Modbus(25337, dataConvertRatio: 1, readOnly: true)]
        [NotMapped]
        public short VfDefaultValue { get; set; }


        [Modbus(25338, dataConvertRatio: 1, readOnly: true)]
        [NotMapped]
        public short VfDefaultProtectTime { get; set; }


        [Modbus(25339, dataConvertRatio: 1, readOnly: true)]
        [NotMapped]
        public short TestStatus { get; set; }

        [Modbus(25340, dataConvertRatio: 1, readOnly: true)]
        [NotMapped]
        public short FaultValue { get; set; }

        [Modbus(25341, dataConvertRatio: 1, readOnly: true)]
        [NotMapped]
        public short TripValue { get; set; }

        [Modbus(25342, dataConvertRatio: 1, readOnly: true)]
        [NotMapped]
        public short BreakTime { get; set; }


        /// <summary>
        /// Array property with no Modbus attribute; it starts out null.
        /// </summary>
        public short[] INVerterFounctionEnableArr { get; set; }
        #endregion
    }
}
