/*
 * Holds one charge controller's Modbus registers as nullable properties, each tagged with its
 * register address and, where needed, a scale coefficient. Parse turns the raw values into display
 * text: machine name, warning and error text, version strings, state labels, a combined energy
 * total and an accumulated run time. Animation reads the ArrowFlag bits and publishes a fresh
 * DevicesStates object that sets which flow arrows show. Most setters raise change notification
 * only when the value really changes; plain auto-properties raise none. The static tables map
 * register codes to labels, and their position order is what the lookups depend on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using CALMENO.Controls.Mods;
using Domin.Abstract;
using Domin.Mods;
using Infrastructure;
using Infrastructure.Attributes;

namespace Domin.Entities
{
    public sealed class Pc1800M : DeviceModelBase
    {
        /// <summary>
        /// Public label tables for the ChargerWorkEnable and BatteryEqualizationEnable settings, in
        /// position order 0 then 1; this class does not index them itself.
        /// </summary>
        public static readonly string[] ChargerWorkEnableArr = { "OFF", "ON" };
        public static readonly string[] BatteryEqualizationEnableArr = { "Disable", "Enable" };

        /// <summary>
        /// Passed to SelectToShow together with ChargerWorkstate in Parse, so entry order is lookup
        /// order: inserting or reordering an entry changes the text shown for every later code.
        /// </summary>
        private static readonly string[] ChargerWorkstateArr = new[]
            { "Initialization mode", "Selftest Mode", "Work Mode", "Stop Mode" };
        /// <summary>
        /// Labels for the MpptState register, looked up the same way as ChargerWorkstateArr.
        /// </summary>
        private static readonly string[] MpptStateArr = new[] { "Stop", "MPPT", "Current limiting" };

        /// <summary>
        /// Labels for the ChargingState register; the spacing inside entries is kept as is because
        /// the strings are shown directly.
        /// </summary>
        private static readonly string[] ChargingStateArr = new[]
            { "Stop", "Absorb charge", "Float charge", "EQ  charge" };

        /// <summary>
        /// Seven labels for the BatteryType setting register; the trailing spaces are part of the
        /// strings.
        /// </summary>
        public static readonly string[] BatteryTypeArr = new[]
        {
            "No choose", "Use defined battery", "lithium battery", "SEALED_LEAD  battery  ", "AGM  battery ",
            "GEL  battery  ", "FLOODED  battery "
        };

        public static readonly string[] EffectArr = { "No effect", "Action" };
        /// <summary>
        /// Shared by both BatteryRelay and PvRelay in Parse, so changing it changes both relay
        /// texts.
        /// </summary>
        private static readonly string[] ConnectionStateArr = { "Disconnect", "Connect" };

        /// <summary>
        /// Sixteen entries passed to ModbusValueConvter with the ErrorMessage register in GetErrs;
        /// the count matches the sixteen positions of one register.
        /// </summary>
        private static readonly string[] ErrorMsgArr =
        {
            "Hardware protection", "Over current", "Current sensor error", "Over temperature",
            "PV voltage is too high", "PV voltage is too low", "Battery voltage is too high",
            "Battery voltage is too Low",
            "Current is uncontrollable", "Parameter error", "", "", "", "", "", ""
        };

        /// <summary>
        /// Sixteen entries passed with the WarningMessage register in GetErrs, laid out like
        /// ErrorMsgArr.
        /// </summary>
        private static readonly string[] WarningMsgArr =
            { "Fan Error", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "" };


        /// <summary>
        /// Sixteen labels for the SystemSetting register, laid out like the message tables.
        /// </summary>
        public static readonly string[] SystemSettingArr =
        {
            "", "", "", "AutoTurnPageFlagForbid", "", "", "LcdLightEnable", "", "", "", "", "", "", "", "", ""
        };

        /// <summary>
        /// Keyed by the BatteryVoltageGrade value itself rather than by position, so only 0, 12,
        /// 24, 36 and 48 have labels.
        /// </summary>
        public static readonly Dictionary<short, string> BatteryVoltageGradeDic = new Dictionary<short, string>
        {
            { 0, "Aotumatically detected" }, {12, "12V"}, {24, "24V"},{36, "36V"},{48, "48V"}
        };
        /// <summary>
        /// Public list of register addresses: the serial number, calibration and setting registers
        /// declared below, plus 15205 to 15207, which are PV voltage, battery voltage and charger
        /// current.
        /// </summary>
        public static readonly int[] AffectAddressArr =
        {
            10002,10003,
            10006, 10007, 10008, 
            10101, 10103, 10104, 10105, 10107, 10108, 10110,
            10111, 10112, 10113, 10116, 10117, 10118, 10119, 10120, 10121, 10122, 10123, 10124, 10125, 10126,
            15205, 15206, 15207
        };

        /// <summary>
        /// Backing fields for the properties that raise change notification; _accumulatedPvPower is
        /// a plain double, so it reads 0 until Parse first combines both energy registers.
        /// </summary>
        private double _accumulatedPvPower;
        private string _machineName;
        private string _accumulatedTime;
        private short? _soc;
        private double? _ratedCurrent;
        private short? _battVolGrade;
        private short? _externalTemp;
        private short? _radiatorTemp;
        private short? _chargerPower;
        private double? _chargerCurrent;
        private double? _batteryVoltage;
        private double? _pvVoltage;
        private short? _accumulatedMinute;
        private short? _accumulatedHour;
        private short? _accumulatedDay;
        private short? _chargerWorkstate;
        private string _errs;
        private string _protocolEdition;
        private string _hardwareVersionStr;
        private string _softwareVersionStr;
        private string _chargerWorkstateStr;
        private string _mpptStateStr;
        private string _chargingStateStr;
        private string _batteryRelayStr;
        private string _pvRelayStr;


        /// <summary>
        /// Builds a new parts-state object on every call: load and AC parts are always Empty, while
        /// core, PV and battery are always Full; only the two current arrows depend on the device.
        /// </summary>
        protected override void Animation()
        {
            var states = new VarDevicePartsStates
            {
                LoadState = PartState.Empty,
                AcState = PartState.Empty,
                CoreState = PartState.Full,
                PvState = PartState.Full,
                BattState = PartState.Full
            };
            // When ArrowFlag is null its ToString gives null and TryParse fails, so PvCur and
            // BattCur keep the values the new object starts with.
            if (short.TryParse(ArrowFlag?.ToString(), out var flags))
            {
                // Turns the flag into a 16-character string of '0' and '1'; only characters 0 and
                // 2 are read below, the rest are ignored.
                var binary = Helper.DecimalToBinary(flags, 16);
                // Character 0 drives the PV arrow and character 2 drives the battery arrow, which
                // uses the right-flowing animation.
                states.PvCur = binary[0] == '1' ?  CurState.FlowAnim : CurState.Empty;
                states.BattCur = binary[2] == '1' ? CurState.FlowAnimRight: CurState.Empty;

            }
            // The whole object is assigned at once, after both arrows are decided, rather than
            // changing the current DevicesStates part by part.
            DevicesStates = states;
        }


        /// <summary>
        /// Derives all display strings from the raw registers; steps run in order, so an exception
        /// from the state lookups stops the energy and time updates below it.
        /// </summary>
        protected override void Parse()
        {
            // MachineTypeH goes through IntToAscii and MachineType is printed as a number after a
            // space; a null MachineType adds nothing after the space.
            MachineName =
                $"{Helper.IntToAscii(MachineTypeH )} {MachineType}";

            Errs = GetErrs();
            // Each version register is formatted by FormatEdition with the same argument 2; a null
            // register passes null text.
            ProtocolEdition = Helper.FormatEdition(CommunicationProtocolEdition?.ToString(), 2);
            HardwareVersionStr =
                Helper.FormatEdition(HardwareVersion?.ToString(), 2);
            SoftwareVersionStr =
                Helper.FormatEdition(SoftwareVersion?.ToString(), 2);

            // Any exception from the five label lookups is replaced by a plain Exception whose
            // message is the original message followed by ":Converter failed"; the original
            // exception is not attached as inner exception.
            try
            {
                ChargerWorkstateStr =
                    Helper.SelectToShow(ChargerWorkstate?.ToString(), ChargerWorkstateArr);
                MpptStateStr = Helper.SelectToShow(MpptState?.ToString(), MpptStateArr);
                ChargingStateStr =
                    Helper.SelectToShow(ChargingState?.ToString(), ChargingStateArr);
                BatteryRelayStr =
                    Helper.SelectToShow(BatteryRelay?.ToString(), ConnectionStateArr);
                PvRelayStr =
                    Helper.SelectToShow(PvRelay?.ToString(), ConnectionStateArr);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message + ":Converter failed");
            }

            if (int.TryParse(AccumulatedPvPowerH?.ToString(), out var ah))
            {
                if (double.TryParse(AccumulatedPvPowerL?.ToString(), out var al))
                {
                    // Total energy combines two registers, already scaled when read: the high word
                    // counts thousands and the low word counts tenths. For example, registers 3 and
                    // 25 give 3000 + 2.5 = 3002.5. If either value is null or fails to parse,
                    // AccumulatedPvPower keeps its previous value instead of being reset.
                    AccumulatedPvPower = ah + al;
                }
            }

            if (int.TryParse(AccumulatedDay?.ToString(), out var d))
            {
                if (int.TryParse(AccumulatedHour?.ToString(), out var h))
                {
                    if (int.TryParse(AccumulatedMinute?.ToString(), out var m))
                    {
                        // The TimeSpan(days, hours, minutes, seconds) constructor normalizes overflow, so 1
                        // day, 25 hours and 0 minutes prints as "2.01:00:00". If any of the three
                        // parts is missing, AccumulatedTime keeps its old text.
                        AccumulatedTime = new TimeSpan(d, h, m, 0).ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Builds the combined alarm text with warnings first: a non-empty warning text becomes
        /// "Warning:" plus the text and a line break, then a non-empty error text is appended as
        /// "Error:" plus the text. If the converters return "Fan Error" and "Over current", the
        /// result is two lines; with both empty it returns an empty string.
        /// </summary>
        private string GetErrs()
        {
            var errs = string.Empty;
            var errorMsg = Helper.ModbusValueConvter(ErrorMessage,
                ErrorMsgArr, true);
            var warningMsg = Helper.ModbusValueConvter(WarningMessage,
                WarningMsgArr, true);


            if (!string.IsNullOrEmpty(warningMsg))
            {
                errs = "Warning:" + warningMsg + Environment.NewLine;
            }

            if (!string.IsNullOrEmpty(errorMsg))
            {
                errs += "Error:" + errorMsg;
            }

            return errs;
        }

        /// <summary>
        /// Returns the name of the Pc1800 device type value, not any register data, so every
        /// instance prints the same text.
        /// </summary>
        public override string ToString()
        {
            return Domin.Mods.DeviceType.Pc1800.ToString();
        }

        #region Forewood



        /// <summary>
        /// Read only by Parse, which turns it into characters through IntToAscii for the front of
        /// MachineName.
        /// </summary>
        [Modbus(10000)]
        [Display(Name = "The type of machine high")]
        [NotMapped]
        public short? MachineTypeH { get; set; }
        /// <summary>
        /// Printed as a number after the converted high part in MachineName.
        /// </summary>
        [Modbus(10001)]
        [Display(Name = "The type of machine")]
        [NotMapped]
        public short? MachineType { get; set; }

        /// <summary>
        /// Raw version register; Parse formats it into HardwareVersionStr.
        /// </summary>
        [Modbus(10004)]
        [Display(Name = "Hardware version")]
        [NotMapped]
        public short? HardwareVersion { get; set; }

        [Modbus(10005)]
        [Display(Name = "Software version")]
        [NotMapped]
        public short? SoftwareVersion { get; set; }

        /// <summary>
        /// Unlike the neighbouring state registers, this one raises change notification; Parse
        /// turns it into ChargerWorkstateStr.
        /// </summary>
        [Modbus(15201)]
        [Display(Name = "Charger workstate")]
        [NotMapped]
        public short? ChargerWorkstate
        {
            get => _chargerWorkstate;
            set
            {
                // == on short? is lifted: null compares equal to null, and changes to or from null
                // still raise the event. The other short-based setters below use the same pattern.
                if (value == _chargerWorkstate) return;
                _chargerWorkstate = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Plain auto-property with no change notification; only its text form MpptStateStr
        /// notifies bindings.
        /// </summary>
        [Modbus(15202)]
        [Display(Name = "Mppt state")]
        [NotMapped]
        public short? MpptState { get; set; }
        [Modbus(15203)]
        [Display(Name = "Charging state")]
        [NotMapped]
        public short? ChargingState { get; set; }

        /// <summary>
        /// Has no NotMapped attribute, so unlike most registers it is included in Entity Framework
        /// mapping; the coefficient 0.1 scales the raw register, so a raw 1205 reads as 120.5.
        /// </summary>
        [Modbus(15205, 0.1)]
        [Display(Name = "PV voltage")]
        [DisplayFormat(DataFormatString = "0V")]
        public double? PvVoltage
        {
            get => _pvVoltage;
            set
            {
                // Nullable Equals treats null and null as equal and needs an exact match, so any
                // tiny change in the scaled value raises notification.
                if (value.Equals(_pvVoltage))
                    return;
                _pvVoltage = value;
                RaisePropertyChanged();
            }
        }


        /// <summary>
        /// Mapped like PvVoltage and scaled by 0.1, so a raw 268 reads as 26.8.
        /// </summary>
        [Modbus(15206, 0.1)]
        [Display(Name = "Battery voltage")]
        [DisplayFormat(DataFormatString = "0V")]
        public double? BatteryVoltage
        {
            get => _batteryVoltage;
            set
            {
                if (value.Equals(_batteryVoltage))
                    return;
                _batteryVoltage = value;
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// Also scaled by 0.1 and mapped; this is one of the three live-data addresses listed in
        /// AffectAddressArr.
        /// </summary>
        [Modbus(15207, 0.1)]
        [Display(Name = "Charger current")]
        [DisplayFormat(DataFormatString = "0A")]
        public double? ChargerCurrent
        {
            get => _chargerCurrent;
            set
            {
                if (value.Equals(_chargerCurrent))
                    return;
                _chargerCurrent = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Read without a coefficient, so the raw register is the shown value; mapped, unlike the
        /// state registers.
        /// </summary>
        [Modbus(15208)]
        [Display(Name = "Charger power")]
        [DisplayFormat(DataFormatString = "0W")]
        public short? ChargerPower
        {
            get => _chargerPower;
            set
            {
                if (value == _chargerPower)
                    return;
                _chargerPower = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Unscaled and mapped; the format string appends the degree symbol to the whole number.
        /// </summary>
        [Modbus(15209)]
        [Display(Name = "Radiator temperature")]
        [DisplayFormat(DataFormatString = "0℃")]
        public short? RadiatorTemp
        {
            get => _radiatorTemp;
            set
            {
                if (value == _radiatorTemp) return;
                _radiatorTemp = value;
                RaisePropertyChanged();
            }
        }

        [Modbus(15210)]
        [Display(Name = "External temperature")]
        [DisplayFormat(DataFormatString = "0℃")]
        public short? ExternalTemp
        {
            get => _externalTemp;
            set
            {
                if (value == _externalTemp) return;
                _externalTemp = value;
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// Only its label form BatteryRelayStr, looked up in ConnectionStateArr, raises change
        /// notification.
        /// </summary>
        [Modbus(15211)]
        [Display(Name = "Battery relay")]
        [NotMapped]
        public short? BatteryRelay { get; set; }

        [Modbus(15212)]
        [Display(Name = "PV relay")]
        [NotMapped]
        public short? PvRelay { get; set; }

        /// <summary>
        /// Consumed by GetErrs through ModbusValueConvter with ErrorMsgArr; it has no notification
        /// of its own, only Errs does.
        /// </summary>
        [Modbus(15213)]
        [Display(Name = "Error message")]
        [NotMapped]
        public short? ErrorMessage { get; set; }
        [Modbus(15214)]
        [Display(Name = "Warning message")]
        [NotMapped]
        public short? WarningMessage { get; set; }

        /// <summary>
        /// Carries NotMapped even though it raises change notification, so it is not stored with
        /// the mapped live values.
        /// </summary>
        [Modbus(15215)]
        [Display(Name = "BattVol Grade")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "0V")]
        public short? BattVolGrade
        {
            get => _battVolGrade;
            set
            {
                if (value == _battVolGrade) return;
                _battVolGrade = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Scaled by 0.1 and mapped; a raw 400 reads as 40.
        /// </summary>
        [Modbus(15216, 0.1)]
        [Display(Name = "Rated Current")]
        [DisplayFormat(DataFormatString = "0A")]
        public double? RatedCurrent
        {
            get => _ratedCurrent;
            set
            {
                if (value.Equals(_ratedCurrent))
                    return;
                _ratedCurrent = value;
                RaisePropertyChanged();
            }
        }


        /// <summary>
        /// This register is scaled by 1000; Parse adds it to the low word.
        /// </summary>
        [Modbus(15217, coefficient: 1000)]
        [Display(Name = "Accumulated PV power high")]
        [DisplayFormat(DataFormatString = "0KWH")]
        [NotMapped]
        public int? AccumulatedPvPowerH
        {
            get;
            set;
        }

        /// <summary>
        /// This register is scaled by 0.1; Parse adds it to the high word.
        /// </summary>
        [Modbus(15218, 0.1)]
        [Display(Name = "Accumulated PV power low")]
        [DisplayFormat(DataFormatString = "0KWH")]
        [NotMapped]
        public double? AccumulatedPvPowerL
        {
            get;
            set;
        }

        /// <summary>
        /// Day, hour and minute are only combined in Parse when all three parse; each one also
        /// raises its own notification.
        /// </summary>
        [Modbus(15219)]
        [Display(Name = "Accumulated day")]
        [DisplayFormat(DataFormatString = "0day")]
        [NotMapped]
        public short? AccumulatedDay
        {
            get => _accumulatedDay;
            set
            {
                if (value == _accumulatedDay) return;
                _accumulatedDay = value;
                RaisePropertyChanged();
            }
        }

        [Modbus(15220)]
        [Display(Name = "Accumulated hour")]
        [DisplayFormat(DataFormatString = "0hour")]
        [NotMapped]
        public short? AccumulatedHour
        {
            get => _accumulatedHour;
            set
            {
                if (value == _accumulatedHour) return;
                _accumulatedHour = value;
                RaisePropertyChanged();
            }
        }

        [Modbus(15221)]
        [Display(Name = "Accumulated minute")]
        [DisplayFormat(DataFormatString = "0min")]
        [NotMapped]
        public short? AccumulatedMinute
        {
            get => _accumulatedMinute;
            set
            {
                if (value == _accumulatedMinute) return;
                _accumulatedMinute = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Parse formats it into ProtocolEdition the same way as the hardware and software
        /// versions.
        /// </summary>
        [Modbus(15222)]
        [Display(Name = "Communication Protocol Edition")]
        [NotMapped]
        public short? CommunicationProtocolEdition { get; set; }


        /// <summary>
        /// The quotes around % in the format make it a literal sign; unquoted, .NET custom numeric
        /// formatting would multiply by 100, so 85 would show as 8500%.
        /// </summary>
        [Modbus(15223)]
        [Display(Name = "SOC")]
        [DisplayFormat(DataFormatString = "0'%'")]
        public short? Soc
        {
            get => _soc;
            set
            {
                if (value == _soc) return;
                _soc = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Only Animation reads this, through its 16-character binary form; it raises no
        /// notification itself.
        /// </summary>
        [Modbus(15224)]
        [Display(Name = "Arrow Flag")]
        [NotMapped]
        public short? ArrowFlag { get; set; }


        /// <summary>
        /// Serial number high and low are separate registers; nothing in this class joins them.
        /// </summary>
        [Modbus(10002)]
        [Display(Name = "Serial number High")]
        [NotMapped]
        public short? SerialNumberH { get; set; }
        [Modbus(10003)]
        [Display(Name = "Serial number Low")]
        [NotMapped]
        public short? SerialNumberL { get; set; }

        /// <summary>
        /// Calibration registers 10006 to 10008 are plain unscaled shorts, all listed in
        /// AffectAddressArr.
        /// </summary>
        [Modbus(10006)]
        [Display(Name = "PV voltage calibration coefficient")]
        [NotMapped]
        public short? PvVoltageC { get; set; }

        [Modbus(10007)]
        [Display(Name = "Battery voltage calibration coefficient")]
        [NotMapped]
        public short? BatteryVoltageC { get; set; }

        [Modbus(10008)]
        [Display(Name = "Charger current calibration coefficient")]
        [NotMapped]
        public short? ChargerCurrentC { get; set; }
        /// <summary>
        /// Its labels live in the public ChargerWorkEnableArr.
        /// </summary>
        [Modbus(10101)]
        [Display(Name = "Charger work enable")]
        [NotMapped]
        public short? ChargerWorkEnable { get; set; }

        /// <summary>
        /// Scaled by 0.1 when read, so a raw 138 reads as 13.8.
        /// </summary>
        [Modbus(10103, 0.1)]
        [Display(Name = "Battery float voltage")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "0V")]
        public double? BatteryFloatVoltage { get; set; }

        [Modbus(10104, 0.1)]
        [Display(Name = "Battery absorption voltage")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "0V")]
        public double? BatteryAbsorptionVoltage { get; set; }

        [Modbus(10105, 0.1)]
        [Display(Name = "Battery low voltage")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "0V")]
        public double? BatteryLowVoltage { get; set; }

        [Modbus(10107, 0.1)]
        [Display(Name = "Battery high voltage")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "0V")]
        public double? BatteryHighVoltage { get; set; }

        [Modbus(10108, 0.1)]
        [Display(Name = "Max charger current")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "0A")]
        public double? MaxChargerCurrent { get; set; }
        /// <summary>
        /// A code whose labels are in BatteryTypeArr, seven entries.
        /// </summary>
        [Modbus(10110)]
        [Display(Name = "Battery type")]
        [NotMapped]
        public short? BatteryType { get; set; }

        [Modbus(10111)]
        [Display(Name = "Battery AH")]
        [NotMapped]
        public short? BatteryAh { get; set; }

        [Modbus(10112)]
        [Display(Name = "Remove the accumulated data")]
        [NotMapped]
        public short? RemoveTheAccumulatedData { get; set; }
        /// <summary>
        /// Its labels come from BatteryVoltageGradeDic, keyed by the value itself, so only 0, 12,
        /// 24, 36 and 48 have text.
        /// </summary>
        [Modbus(10113)]     
        [Display(Name = "Battery voltage grade")]
        [NotMapped]
        public short? BatteryVoltageGrade { get; set; }

        [Modbus(10116)]
        [Display(Name = "CV charing max time")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "0min")]
        public short? CvCharingMaxTime { get; set; }
        /// <summary>
        /// Scaled by 0.1 before the millivolt unit is shown, so a raw 30 reads as 3.
        /// </summary>
        [Modbus(10117, 0.1)]
        [Display(Name = "BTS tmperature compensation ratio")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "0mV")]
        public double? BtsTmperatureCompensationRatio { get; set; }

        /// <summary>
        /// Its labels live in the public BatteryEqualizationEnableArr.
        /// </summary>
        [Modbus(10118)]
        [Display(Name = "Battery equalization enable")]
        [NotMapped]
        public short? BatteryEqualizationEnable { get; set; }

        [Modbus(10119, 0.1)]
        [Display(Name = "Battery equalization voltage")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "0V")]
        public double? BatteryEqualizationVoltage { get; set; }
        [Modbus(10120, 0.1)]
        [Display(Name = "The max current of battery equalization")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "0A")]
        public double? TheMaxCurrentOfBatteryEqualization { get; set; }

        [Modbus(10121)]
        [Display(Name = "Battery equalized time")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "0min")]
        public short? BatteryEqualizedTime { get; set; }

        [Modbus(10122)]
        [Display(Name = "Battery equalized timeout")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "0min")]
        public short? BatteryEqualizedTimeout { get; set; }

        [Modbus(10123)]
        [Display(Name = "Equalization interval")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "0day")]
        public short? EqualizationInterval { get; set; }

        [Modbus(10124)]
        [Display(Name = "Equalization actived immediately")]
        [NotMapped]
        public short? EqualizationActivedImmediately { get; set; }

        /// <summary>
        /// Its labels live in the public SystemSettingArr, sixteen entries.
        /// </summary>
        [Modbus(10125)]
        [Display(Name = "System setting")]
        [NotMapped]
        public short? SystemSetting { get; set; }

        [Modbus(10126)]
        [Display(Name = "Reset the parameter")]
        [NotMapped]
        public short? ResetTheParameter { get; set; }
        #endregion

        /// <summary>
        /// Set only by Parse from GetErrs; the string comparison skips notification when the alarm
        /// text is unchanged.
        /// </summary>
        public string Errs
        {
            get => _errs;
            set
            {
                if (value == _errs) return;
                _errs = value;
                RaisePropertyChanged();
            }
        }

        public string ProtocolEdition
        {
            get => _protocolEdition;
            set
            {
                if (value == _protocolEdition) return;
                _protocolEdition = value;
                RaisePropertyChanged();
            }
        }

        public string HardwareVersionStr
        {
            get => _hardwareVersionStr;
            set
            {
                if (value == _hardwareVersionStr) return;
                _hardwareVersionStr = value;
                RaisePropertyChanged();
            }
        }

        public string SoftwareVersionStr
        {
            get => _softwareVersionStr;
            set
            {
                if (value == _softwareVersionStr) return;
                _softwareVersionStr = value;
                RaisePropertyChanged();
            }
        }

        public string ChargerWorkstateStr
        {
            get => _chargerWorkstateStr;
            set
            {
                if (value == _chargerWorkstateStr) return;
                _chargerWorkstateStr = value;
                RaisePropertyChanged();
            }
        }

        public string MpptStateStr
        {
            get => _mpptStateStr;
            set
            {
                if (value == _mpptStateStr) return;
                _mpptStateStr = value;
                RaisePropertyChanged();
            }
        }

        public string ChargingStateStr
        {
            get => _chargingStateStr;
            set
            {
                if (value == _chargingStateStr) return;
                _chargingStateStr = value;
                RaisePropertyChanged();
            }
        }

        public string BatteryRelayStr
        {
            get => _batteryRelayStr;
            set
            {
                if (value == _batteryRelayStr) return;
                _batteryRelayStr = value;
                RaisePropertyChanged();
            }
        }

        public string PvRelayStr
        {
            get => _pvRelayStr;
            set
            {
                if (value == _pvRelayStr) return;
                _pvRelayStr = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Not a register: Parse sets it from the high and low energy registers, and it keeps its
        /// last value whenever either of them is missing.
        /// </summary>
        public double AccumulatedPvPower
        {
            get => _accumulatedPvPower;
            set
            {
                if (value.Equals(_accumulatedPvPower)) return;
                _accumulatedPvPower = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Rebuilt on every Parse call, but notification fires only when the text differs.
        /// </summary>
        public string MachineName
        {
            get => _machineName;
            set
            {
                if (value == _machineName) return;
                _machineName = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Holds TimeSpan text in its default format, days.hours:minutes:seconds, with seconds
        /// always 00 because Parse passes zero seconds.
        /// </summary>
        public string AccumulatedTime
        {
            get => _accumulatedTime;
            set
            {
                if (value == _accumulatedTime) return;
                _accumulatedTime = value;
                RaisePropertyChanged();
            }
        }
    }
}
