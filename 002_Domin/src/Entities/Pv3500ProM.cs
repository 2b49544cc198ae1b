using Infrastructure.Attributes;
using System;
using System.ComponentModel.DataAnnotations.Schema;
using Domin.Abstract;
using CALMENO.Controls.Mods;

namespace Domin.Entities
{
    /// <summary>
    /// Model for one hybrid inverter and charger unit. Properties tagged with Modbus carry the
    /// register address and an optional scale; the Str properties hold the readable text that Parse
    /// builds from them.
    /// </summary>
    public class Pv3500ProM : DeviceModelBase
    {
        public Pv3500ProM()
        {
        }

        /// <summary>
        /// Builds a fresh VarDevicePartsStates on every call. Any flow not set below keeps that
        /// object's default state, so each branch only overrides what it has a reason to change.
        /// </summary>
        protected override void Animation()
        {
            try
            {
                var animationParam = new VarDevicePartsStates();
                // The codes are indexes into WorkStateArr: 2 OffGrid, 3 Grid-Tie, 4 ByPass, 6 Grid
                // charging. In PowerOn (0), SelfTest (1) and Stop (5) the load flow keeps its
                // default.
                if (WorkState == 2 || WorkState == 3 || WorkState == 4 || WorkState == 6)
                {
                    animationParam.LoadCur = CurState.Charge;
                }

                // Units rated at 20000 or 3000 and running software newer than 20000 take this
                // branch in Grid-Tie, ByPass or Grid charging. The AC flow is then forced to Discharge
                // whatever PGrid reads. For other units this only happens in state 6 (next
                // branch).
                if ((RatedPower == 20000 || RatedPower == 3000) && (WorkState == 3 || WorkState == 4 || WorkState == 6) && SoftwareVersion > 20000)
                {
                    animationParam.AcCur = CurState.Discharge;
                }
                else if (WorkState == 6)
                {
                    animationParam.AcCur = CurState.Discharge;
                }
                else
                {
                    // The sign of PGrid decides the AC direction. When PGrid is exactly 0, neither
                    // branch runs and AcCur keeps its default.
                    if (PGrid > 0)
                    {
                        animationParam.AcCur = CurState.Charge;
                    }

                    if (PGrid < 0)
                    {
                        animationParam.AcCur = CurState.Discharge;
                    }
                }

                // In Grid charging (state 6) the battery flow is always Charge, before the current
                // is looked at.
                if (WorkState == 6)
                {
                    animationParam.BattCur = CurState.Charge;
                }
                else
                {
                    // BattCurrent is a signed register. Positive and negative readings map to
                    // opposite flow states, and a zero reading with a non-zero PGrid leaves the
                    // default in place.
                    if (BattCurrent > 0)
                    {
                        animationParam.BattCur = CurState.Charge;
                    }

                    if (BattCurrent < 0)
                    {
                        animationParam.BattCur = CurState.Discharge;
                    }

                    // This check runs last so that it overrides the two above. It only changes the
                    // result when both PGrid and BattCurrent are zero, for example PGrid 0 and
                    // BattCurrent 0 give Charge.
                    if (PGrid == 0 && BattCurrent == 0)
                    {
                        animationParam.BattCur = CurState.Charge;
                    }
                }

                // The PV flow is only touched when the charger reports power. At zero it keeps its
                // default.
                if (ChargerPower != 0)
                {
                    animationParam.PvCur = CurState.Discharge;
                }

                // The new state is published only after every rule has run. If an exception is
                // thrown earlier, DevicesStates keeps the value from the previous call.
                DevicesStates = animationParam;
            }
            catch (Exception e)
            {
                // Failures are logged at Info level and swallowed, so the polling caller never
                // sees them.
                _logger.Info(e.Message);
                _logger.Info(e.StackTrace);
            }
        }

        /// <summary>
        /// Turns the raw register values into text for display. The state registers are used as
        /// indexes into a name list (last argument false). The error and warning words go through
        /// sixteen-entry tables, one per bit of a register (last argument true).
        /// </summary>
        protected override void Parse()
        {
            // Each assignment stands on its own. If one throws, the properties already set keep
            // their new text and the rest keep their old text.
            try
            {
                WorkStateStr = Infrastructure.Helper.ModbusValueConvter((int?)WorkState, WorkStateArr, false);
                // All relay registers share the IsConnect list, where index 0 is "Disconnect" and
                // 1 is "Connect".
                InverterRelayStateStr = Infrastructure.Helper.ModbusValueConvter((int?)InverterRelayState, IsConnect, false);
                GridRelayStateStr = Infrastructure.Helper.ModbusValueConvter((int?)GridRelayState, IsConnect, false);
                LoadRelayStateStr = Infrastructure.Helper.ModbusValueConvter((int?)LoadRelayState, IsConnect, false);
                NLineRelayStateStr = Infrastructure.Helper.ModbusValueConvter((int?)NLineRelayState, IsConnect, false);
                DCRelayStateStr = Infrastructure.Helper.ModbusValueConvter((int?)DCRelayState, IsConnect, false);
                EarthRelayStateStr = Infrastructure.Helper.ModbusValueConvter((int?)EarthRelayState, IsConnect, false);

                // The two error words are decoded separately and then joined with
                // Environment.NewLine, so the bits of both registers appear in a single
                // InverterErr text.
                var errStr1 = Infrastructure.Helper.ModbusValueConvter((int?)ErrorMessage1, InvErr1Arr, true);
                var errStr2 = Infrastructure.Helper.ModbusValueConvter((int?)ErrorMessage2, InvErr2Arr, true);
                InverterErr = Infrastructure.Helper.CombineString(new string[] { errStr1, errStr2 }, Environment.NewLine);
                // Only WarningMessage1 is turned into text. WarningMessage2 and ErrorMessage3 are
                // read from the device but not decoded here.
                InverterWarn = Infrastructure.Helper.ModbusValueConvter((int?)WarningMessage1, InvWarn1Arr, true);
                ChargerWorkstateStr = Infrastructure.Helper.ModbusValueConvter((int?)ChargerWorkstate, ChargerWorkstateArr, false);
                ChargingStateStr = Infrastructure.Helper.ModbusValueConvter((int?)ChargingState, ChargingStateArr, false);
                MpptStateStr = Infrastructure.Helper.ModbusValueConvter((int?)MpptState, MpptStateArr, false);
                BatteryRelayStr = Infrastructure.Helper.ModbusValueConvter((int?)BatteryRelay, IsConnect, false);
                PVRelayStr = Infrastructure.Helper.ModbusValueConvter((int?)PVRelay, IsConnect, false);
                // The high register counts thousands and the low register adds the remainder. For
                // example, high 12 and low 345 give "12345 KWH". Both are short values, so the
                // arithmetic is done in int.
                AccumulatedPVPower = $"{AccumulatedPVPowerHigh * 1000 + AccumulatedPVPowerLow} KWH";
                AccumulatedTime = new TimeSpan(AccumulatedDay, AccumulatedHour, AccumulatedMinute, 0).ToString();
                ChgErrorMessageStr = Infrastructure.Helper.ModbusValueConvter((int?)ChgErrorMessage, ChgErrorMessageArr, true);
                ChgWarningMessageStr = Infrastructure.Helper.ModbusValueConvter((int?)ChgWarningMessage, ChgWarnMessageArr, true);
            }
            catch (Exception e)
            {
                _logger.Info(e.Message);
                _logger.Info(e.StackTrace);
            }
        }

        /// <summary>
        /// The order must match the device's WorkState codes, because Animation compares against
        /// the same indexes (2, 3, 4, 6).
        /// </summary>
        static readonly string[] WorkStateArr = new string[] { "PowerOn", "SelfTest", "OffGrid", "Grid-Tie", "ByPass", "Stop", "Grid charging" };
        static readonly string[] IsConnect = new string[] { "Disconnect", "Connect" };
        /// <summary>
        /// There must be exactly sixteen entries, one for each bit of ErrorMessage1. The same holds
        /// for the other bit tables below, where empty strings fill the bits the device leaves
        /// unused.
        /// </summary>
        static readonly string[] InvErr1Arr = new string[] { "Fan is locked when inverter is off", "Inverter transformer over temperature", "battery voltage is too high", "battery voltage is too low", "Output short circuited", "Inverter output voltage is high", "Overload time out", "Inverter bus voltage is too high", "Bus soft start failed", "Main relay failed", "Inverter output voltage sensor error", "Inverter grid voltage sensor error", "Inverter output current sensor error", "Inverter grid current sensor error", "Inverter load current sensor error", "Inverter grid over current error" };
        static readonly string[] InvErr2Arr = new string[] { "Inverter radiator over temperature", "Solar charger battery voltage class error", "Solar charger current sensor error", "Solar charger current is uncontrollable", "Inverter grid voltage is low", "Inverter grid voltage is high", "Inverter grid under frequency", "Inverter grid over frequency", "Inverter over current protection error", "Inverter bus voltage is too low", "Inverter soft start failed", "Over DC voltage in AC output", "Battery connection is open", "Inverter control current sensor error", "Inverter output voltage is too low", "" };
        static readonly string[] InvWarn1Arr = new string[] { "Fan is locked when inverter is on.", "Fan2 is locked when inverter is on.", "Battery is over-charged.", "Low battery", "Overload", "Output power derating", "Solar charger stops due to low battery.", "Solar charger stops due to high PV voltage.", "Solar charger stops due to over load.", "Solar charger over temperature", "PV charger communication error.", "", "", "", "", "" };
        /// <summary>
        /// Indexes must follow the codes reported in ChargerWorkstate, MpptState and ChargingState
        /// respectively.
        /// </summary>
        static readonly string[] ChargerWorkstateArr = new string[] { "Initialization mode", "Selftest Mode", "Work Mode", "Stop Mode" };
        static readonly string[] MpptStateArr = new string[] { "Stop", "MPPT", "Current limiting" };
        static readonly string[] ChargingStateArr = new string[] { "Stop", "Absorb charge ", "Float charge" };
        static readonly string[] ChgErrorMessageArr = new string[] { "Hardware protection", "Over current", "Current sensor error", "Over temperature", "PV voltage is too high", "PV voltage is too low", "Battery voltage is too high", "Battery voltage is too Low", "Current is uncontrollable", "Parameter error", "", "", "", "", "", "" };
        static readonly string[] ChgWarnMessageArr = new string[] { "Fan Error", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "" };

        /// <summary>
        /// Register addresses the settings screen may write. Each one matches a Modbus attribute on
        /// this class. The inverter block starts at 20000 and the charger block at 10000.
        /// </summary>
        public static readonly int[] WritableAttrs = new int[] { 20002, 20003, 20009, 20010, 20011, 20012, 20013, 20014, 20015, 20016, 20101, 20102, 20103, 20104, 20108, 20109, 20111, 20112, 20113, 20118, 20119, 20125, 20127, 20128, 20132, 20142, 20143, 10002, 10003, 10006, 10007, 10008, 10103, 10104, 10105, 10107, 10108, 10110, 10111 };
        #region Device Params

        #region inverter settings and status
        

        /// <summary>
        /// machine type
        /// </summary>
        /// <remarks>readonly</remarks>
        [NotMapped()]
        [Modbus(20001)]
        public short MachineType { get; set; }
        /// <summary>
        /// serial number high
        /// </summary>
        [NotMapped()]
        [Modbus(20002)]
        public short SerialNumberHigh { get; set; }
        /// <summary>
        /// serial number low
        /// </summary>
        [NotMapped()]
        [Modbus(20003)]
        public short SerialNumberLow { get; set; }
        /// <summary>
        /// hardware version
        /// </summary>
        /// <remarks>readonly</remarks>
        [NotMapped()]
        [Modbus(20004)]
        public short HardwareVersion { get; set; }
        /// <summary>
        /// software version
        /// </summary>
        [NotMapped()]
        [Modbus(20005)]
        public short SoftwareVersion { get; set; }
        /// <summary>
        /// battery voltage calibration coefficient
        /// </summary>
        [NotMapped()]
        [Modbus(20009)]
        public short BatteryVoltageCalibrationCoefficient { get; set; }
        /// <summary>
        /// inverter voltage calibration coefficient
        /// </summary>
        [NotMapped()]
        [Modbus(20010)]
        public short InverterVoltageCalibrationCoefficient { get; set; }
        /// <summary>
        /// grid voltage calibration coefficient
        /// </summary>
        [NotMapped()]
        [Modbus(20011)]
        public short GridVoltageCalibrationCoefficient { get; set; }
        /// <summary>
        ///bus voltage calibration coefficient 
        /// </summary>
        [NotMapped()]
        [Modbus(20012)]
        public short BusVoltageCalibrationCoefficient { get; set; }
        /// <summary>
        /// control current calibration coefficient
        /// </summary>
        [NotMapped()]
        [Modbus(20013)]
        public short ControlCurrentCalibrationCoefficient { get; set; }
        /// <summary>
        /// inverter current calibration coefficient 
        /// </summary>
        [NotMapped()]
        [Modbus(20014)]
        public short InverterCurrentCalibrationCoefficient { get; set; }
        /// <summary>
        /// grid current calibration coefficient
        /// </summary>
        [NotMapped()]
        [Modbus(20015)]
        public short GridCurrentCalibrationCoefficient { get; set; }
        /// <summary>
        /// load current calibration coefficient
        /// </summary>
        [NotMapped()]
        [Modbus(20016)]
        public short LoadCurrentCalibrationCoefficient { get; set; }
        /// <summary>
        /// inverter offgrid work enable
        /// </summary>
        [NotMapped()]
        [Modbus(20101)]
        public short InverterOffgridWorkEnable { get; set; }
        /// <summary>
        /// inverter output voltage set
        /// </summary>
        [NotMapped()]
        [Modbus(20102)]
        public short InverterOutputVoltageSet { get; set; }
        /// <summary>
        /// inverter output frequency set
        /// </summary>
        [NotMapped()]
        [Modbus(20103)]
        public short InverterOutputFrequencySet { get; set; }
        /// <summary>
        /// inverter search mode enable
        /// </summary>
        [NotMapped()]
        [Modbus(20104)]
        public short InverterSearchModeEnable { get; set; }
        /// <summary>
        /// inverter discharger to grid enable
        /// </summary>
        [NotMapped()]
        [Modbus(20108)]
        public short InverterDischargerToGridEnable { get; set; }
        /// <summary>
        /// energy use mode
        /// </summary>
        [NotMapped()]
        [Modbus(20109)]
        public short EnergyUseMode { get; set; }
        /// <summary>
        /// grid standard
        /// </summary>
        [NotMapped()]
        [Modbus(20111)]
        public short GridProtectStandard { get; set; }
        /// <summary>
        /// solar energy use aim
        /// </summary>
        [NotMapped()]
        [Modbus(20112)]
        public short SolarUseAim { get; set; }
        /// <summary>
        /// inverter max discharger current
        /// </summary>
        [NotMapped()]
        [Modbus(20113, 0.1)]
        public double InverterMaxDischargerCurrent { get; set; }
        /// <summary>
        /// battery stop discharging voltage
        /// </summary>
        [NotMapped()]
        [Modbus(20118, 0.1)]
        public double BatteryStopDischargingVoltage { get; set; }
        /// <summary>
        /// battery stop charging voltage
        /// </summary>
        [NotMapped()]
        [Modbus(20119, 0.1)]
        public double BatteryStopChargingVoltage { get; set; }
        /// <summary>
        /// grid max charger current set
        /// </summary>
        [NotMapped()]
        [Modbus(20125, 0.1)]
        public double GridMaxChargerCurrentSet { get; set; }
        /// <summary>
        /// battery low voltage
        /// </summary>
        [NotMapped()]
        [Modbus(20127, 0.1)]
        public double BatteryLowVoltage { get; set; }
        /// <summary>
        /// battery high voltage
        /// </summary>
        [NotMapped()]
        [Modbus(20128, 0.1)]
        public double BatteryHighVoltage { get; set; }
        /// <summary>
        /// max combine charger current
        /// </summary>
        [NotMapped()]
        [Modbus(20132, 0.1)]
        public double MaxCombineChargerCurrent { get; set; }
        /// <summary>
        /// System setting
        /// </summary>
        [NotMapped()]
        [Modbus(20142)]
        public short SystemSetting { get; set; }
        /// <summary>
        /// Charger source priority
        /// </summary>
        [NotMapped()]
        [Modbus(20143)]
        public short ChargerSourcePriority { get; set; }

        /// <summary>
        /// workstate
        /// </summary>
        /// <remarks>readonly</remarks>
        [NotMapped()]
        [Modbus(25201)]
        public short WorkState { get; set; }
        /// <summary>
        /// ACvoltage grade
        /// </summary>
        [Modbus(25202)]
        public short ACVoltageGrade { get; set; }
        /// <summary>
        /// rated power
        /// </summary>
        [Modbus(25203)]
        public short RatedPower { get; set; }
        /// <summary>
        /// battery voltage
        /// </summary>
        [Modbus(25205, 0.1)]
        public double BatteryVoltage { get; set; }
        /// <summary>
        /// inverter voltage
        /// </summary>
        [Modbus(25206, 0.1)]
        public double InverterVoltage { get; set; }
        /// <summary>
        ///grid voltage
        /// </summary>
        [Modbus(25207, 0.1)]
        public double GridVoltage { get; set; }
        /// <summary>
        /// BUS voltage
        /// </summary>
        [Modbus(25208, 0.1)]
        public double BUSVoltage { get; set; }
        /// <summary>
        /// control current
        /// </summary>
        [Modbus(25209, 0.1)]
        public double ControlCurrent { get; set; }
        /// <summary>
        /// inverter current
        /// </summary>
        [Modbus(25210, 0.1)]
        public double InverterCurrent { get; set; }
        /// <summary>
        /// grid current
        /// </summary>
        [Modbus(25211, 0.1)]
        public double GridCurrent { get; set; }
        /// <summary>
        /// load current
        /// </summary>
        [Modbus(25212, 0.1)]
        public double LoadCurrent { get; set; }
        /// <summary>
        /// pinverter
        /// </summary>
        [Modbus(25213)]
        public short PInverter { get; set; }
        /// <summary>
        /// pgrid
        /// </summary>
        [Modbus(25214, 1, true)]
        public short PGrid { get; set; }
        /// <summary>
        /// pload
        /// </summary>
        [Modbus(25215)]
        public short PLoad { get; set; }
        /// <summary>
        /// load percent
        /// </summary>
        [Modbus(25216)]
        public short LoadPercent { get; set; }
        /// <summary>
        ///  sinverter
        /// </summary>
        [Modbus(25217)]
        public short SInverter { get; set; }
        /// <summary>
        /// sgrid
        /// </summary>
        [Modbus(25218)]
        public short SGrid { get; set; }
        /// <summary>
        /// sload
        /// </summary>
        [Modbus(25219)]
        public short Sload { get; set; }
        /// <summary>
        /// qinverter
        /// </summary>
        [Modbus(25221)]
        public short Qinverter { get; set; }
        /// <summary>
        /// qgrid
        /// </summary>
        [Modbus(25222)]
        public short Qgrid { get; set; }
        /// <summary>
        /// qload
        /// </summary>
        [Modbus(25223)]
        public short Qload { get; set; }
        /// <summary>
        /// inverter frequency
        /// </summary>
        [Modbus(25225, 0.01)]
        public double InverterFrequency { get; set; }
        /// <summary>
        /// grid frequency
        /// </summary>
        [Modbus(25226, 0.01)]
        public double GridFrequency { get; set; }
        /// <summary>
        /// inverter max number
        /// </summary>
        [Modbus(25229)]
        public short InverterMaxNumber { get; set; }
        /// <summary>
        /// combine type
        /// </summary>
        [Modbus(25230)]
        public short CombineType { get; set; }
        /// <summary>
        /// inverter number
        /// </summary>
        [Modbus(25231)]
        public short InverterNumber { get; set; }
        /// <summary>
        /// dc radiator temperature
        /// </summary>
        [Modbus(25235)]
        public short DCRadiatorTemperature { get; set; }
        /// <summary>
        /// Inverter relay state
        /// </summary>
        [NotMapped()]
        [Modbus(25237)]
        public short InverterRelayState { get; set; }
        /// <summary>
        /// grid relay state
        /// </summary>
        [NotMapped()]
        [Modbus(25238)]
        public short GridRelayState { get; set; }
        /// <summary>
        /// load relay state
        /// </summary>
        [NotMapped()]
        [Modbus(25239)]
        public short LoadRelayState { get; set; }
        /// <summary>
        /// n line relay state
        /// </summary>
        [NotMapped()]
        [Modbus(25240)]
        public short NLineRelayState { get; set; }
        /// <summary>
        /// dc relay state
        /// </summary>
        [NotMapped()]
        [Modbus(25241)]
        public short DCRelayState { get; set; }
        /// <summary>
        /// earth relay state
        /// </summary>
        [NotMapped()]
        [Modbus(25242)]
        public short EarthRelayState { get; set; }
        /// <summary>
        /// error message 1
        /// </summary>
        [NotMapped()]
        [Modbus(25261, 1d, false)]
        public ushort ErrorMessage1 { get; set; }
        /// <summary>
        /// error message 2
        /// </summary>
        [NotMapped()]
        [Modbus(25262, 1d, false)]
        public ushort ErrorMessage2 { get; set; }
        /// <summary>
        /// error message3
        /// </summary>
        [NotMapped()]
        [Modbus(25263, 1d, false)]
        public ushort ErrorMessage3 { get; set; }
        /// <summary>
        /// warning message1
        /// </summary>
        /// <remarks>readonly</remarks>
        [NotMapped()]
        [Modbus(25265, 1d, false)]
        public ushort WarningMessage1 { get; set; }
        /// <summary>
        /// warning message2
        /// </summary>
        /// <remarks>readonly</remarks>
        [NotMapped()]
        [Modbus(25266, 1d, false)]
        public ushort WarningMessage2 { get; set; }
        /// <summary>
        /// battery power
        /// </summary>
        [Modbus(25273)]
        public short BattPower { get; set; }
        /// <summary>
        /// battery current
        /// </summary>
        [Modbus(25274, 1, true)]
        public short BattCurrent { get; set; }
        /// <summary>
        /// battery SOC
        /// </summary>
        [Modbus(25275)]
        public short BattSOC { get; set; }

        /// <summary>
        /// Filled in by Parse, not read from the device. There is no Modbus attribute on these.
        /// </summary>
        public string WorkStateStr { get; set; }
        public string InverterRelayStateStr { get; set; }
        public string GridRelayStateStr { get; set; }
        public string LoadRelayStateStr { get; set; }
        public string NLineRelayStateStr { get; set; }
        public string DCRelayStateStr { get; set; }
        public string EarthRelayStateStr { get; set; }
        public string InverterErr { get; set; }
        public string InverterWarn { get; set; }

        #endregion

        #region Charger settings and status
        /// <summary>
        /// machine type
        /// </summary>
        /// <remarks>readonly</remarks>
        [NotMapped()]
        [Modbus(10001)]
        public short ChgMachineType { get; set; }
        /// <summary>
        /// serial number high
        /// </summary>
        [NotMapped()]
        [Modbus(10002)]
        public short ChgSerialNumberHigh { get; set; }
        /// <summary>
        /// serial number low
        /// </summary>
        [NotMapped()]
        [Modbus(10003)]
        public short ChgSerialNumberLow { get; set; }
        /// <summary>
        /// hardware version
        /// </summary>
        /// <remarks>readonly</remarks>
        [NotMapped()]
        [Modbus(10004)]
        public short ChgHardwareVersion { get; set; }
        /// <summary>
        /// software version
        /// </summary>
        [NotMapped()]
        [Modbus(10005)]
        public short ChgSoftwareVersion { get; set; }
        /// <summary>
        /// PV voltage calibration coefficient
        /// </summary>
        [NotMapped()]
        [Modbus(10006)]
        public short PVVoltageCC { get; set; }
        /// <summary>
        /// Battery voltage calibration coefficient
        /// </summary>
        [NotMapped()]
        [Modbus(10007)]
        public short BatteryColtageCC { get; set; }
        /// <summary>
        /// charger current calibration coefficient
        /// </summary>
        [NotMapped()]
        [Modbus(10008)]
        public short ChargerCurrentCC { get; set; }
        /// <summary>
        /// float voltage
        /// </summary>
        [NotMapped()]
        [Modbus(10103, 0.1)]
        public double FloatVoltage { get; set; }
        /// <summary>
        /// aborption voltage 
        /// </summary>
        [NotMapped()]
        [Modbus(10104, 0.1)]
        public double AbsorptionVoltage { get; set; }
        /// <summary>
        /// battery low voltage
        /// </summary>
        [NotMapped()]
        [Modbus(10105, 0.1)]
        public double ChgBatteryLowVoltage { get; set; }
        /// <summary>
        /// battery high voltage
        /// </summary>
        [NotMapped()]
        [Modbus(10107, 0.1)]
        public double ChgBatteryHighVoltage { get; set; }
        /// <summary>
        /// max charger current
        /// </summary>
        [NotMapped()]
        [Modbus(10108, 0.1)]
        public double MaxChargerCurrent { get; set; }
        /// <summary>
        /// battery type
        /// </summary>
        [NotMapped()]
        [Modbus(10110)]
        public short BatteryType { get; set; }
        /// <summary>
        /// battery ah
        /// </summary>
        [NotMapped()]
        [Modbus(10111)]
        public short BatteryAH { get; set; }


        #region real time data
        /// <summary>
        /// charger work state
        /// </summary>
        /// <remarks>readonly</remarks>
        [Modbus(15201)]
        public short ChargerWorkstate { get; set; }
        /// <summary>
        /// mppt state
        /// </summary>
        /// <remarks>readonly</remarks>
        [Modbus(15202)]
        public short MpptState { get; set; }
        /// <summary>
        /// charging state
        /// </summary>
        /// <remarks>readonly</remarks>
        [Modbus(15203)]
        public short ChargingState { get; set; }
        /// <summary>
        /// PV voltage
        /// </summary>
        /// <remarks>readonly</remarks>
        [Modbus(15205,0.1)]
        public double PVVoltage { get; set; }
        /// <summary>
        /// battery voltage
        /// </summary>
        /// <remarks>readonly</remarks>
        [Modbus(15206, 0.1)]
        public double ChgBatteryVoltage { get; set; }
        /// <summary>
        /// charger current
        /// </summary>
        /// <remarks>readonly</remarks>
        [Modbus(15207, 0.1)]
        public double ChargerCurrent { get; set; }
        /// <summary>
        /// charger power
        /// </summary>
        /// <remarks>readonly</remarks>
        [Modbus(15208)]
        public short ChargerPower { get; set; }
        /// <summary>
        /// radiator temperature
        /// </summary>
        /// <remarks>readonly</remarks>
        [Modbus(15209)]
        public short RadiatorTemperature { get; set; }
        /// <summary>
        /// battery relay
        /// </summary>
        /// <remarks>readonly</remarks>
        [Modbus(15211)]
        public short BatteryRelay { get; set; }
        /// <summary>
        /// pv relay
        /// </summary>
        /// <remarks>readonly</remarks>
        [Modbus(15212)]
        public short PVRelay { get; set; }
        /// <summary>
        /// charger error message
        /// </summary>
        /// <remarks>readonly</remarks>
        [Modbus(15213)]
        public short ChgErrorMessage { get; set; }
        /// <summary>
        /// charger warngin message
        /// </summary>
        /// <remarks>readonly</remarks>
        [Modbus(15214)]
        public short ChgWarningMessage { get; set; }
        /// <summary>
        /// battery voltage grade
        /// </summary>
        /// <remarks>readonly</remarks>
        [Modbus(15215)]
        public short BattVolGrade { get; set; }
        /// <summary>
        ///  rated current
        /// </summary>
        /// <remarks>readonly</remarks>
        [Modbus(15216, 0.1)]
        public double RatedCurrent { get; set; }
        /// <summary>
        ///  accumulated pv power high
        /// </summary>
        /// <remarks>readonly</remarks>
        [Modbus(15217)]
        public short AccumulatedPVPowerHigh { get; set; }
        /// <summary>
        /// accumulated pv power low
        /// </summary>
        /// <remarks>readonly</remarks>
        [Modbus(15218)]
        public short AccumulatedPVPowerLow { get; set; }
        /// <summary>
        /// accumulated day
        /// </summary>
        /// <remarks>readonly</remarks>
        [Modbus(15219)]
        public short AccumulatedDay { get; set; }
        /// <summary>
        /// accumulated Hour
        /// </summary>
        /// <remarks>readonly</remarks>
        [Modbus(15220)]
        public short AccumulatedHour { get; set; }
        /// <summary>
        /// accumulated minute
        /// </summary>
        /// <remarks>readonly</remarks>
        [Modbus(15221)]
        public short AccumulatedMinute { get; set; }

        #endregion

        /// <summary>
        /// Charger texts, set by Parse from the 15200-range real time registers.
        /// </summary>
        public string ChargerWorkstateStr { get; set; }
        public string MpptStateStr { get; set; }
        public string ChargingStateStr { get; set; }
        public string BatteryRelayStr { get; set; }
        public string PVRelayStr { get; set; }
        public string ChgErrorMessageStr { get; set; }
        public string ChgWarningMessageStr { get; set; }

        /// <summary>
        /// Plain strings produced by Parse from two register pairs. They have no Modbus address of
        /// their own.
        /// </summary>
        public string AccumulatedPVPower { get; set; }
        public string AccumulatedTime { get; set; }

        #endregion


        #endregion
    }
}
