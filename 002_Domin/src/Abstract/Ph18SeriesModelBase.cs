using CALMENO.Controls.Mods;
using Infrastructure.Attributes;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Domin.Abstract
{
    /// <summary>
    /// Register map shared by the 18-series inverters (Pv3500ProM, Ph1800M, Ep180010414M,
    /// Cdy10414M): inverter settings 20001-20016 and 20101-20143, inverter status
    /// 25201-25275, and the battery settings 10103-10111. It has no DbSet, so Entity Framework
    /// maps its properties into the table of each derived model.
    /// </summary>
    public abstract class Ph18SeriesModelBase : DeviceModelBase
    {
        /// <summary>
        /// Builds a fresh VarDevicePartsStates on every call; a flow not set below keeps that
        /// object's default (no flow). Charge is a flow into the part, Discharge one out of it.
        /// </summary>
        protected override void Animation()
        {
            try
            {
                var animationParam = new VarDevicePartsStates();
                // The codes are indexes into WorkStateArr: 2 OffGrid, 3 Grid-Tie, 4 ByPass, 6 Grid
                // charging. In these states the load is fed.
                if (WorkState == 2 || WorkState == 3 || WorkState == 4 || WorkState == 6)
                {
                    animationParam.LoadCur = CurState.Charge;
                }

                // Units rated at 20000 or 3000 with software newer than 20000 draw the grid as
                // feeding in Grid-Tie, ByPass and Grid charging; other units only in Grid charging.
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
                    // A positive PGrid is sold to the grid, a negative one drawn from it; 0 is no
                    // flow.
                    if (PGrid > 0)
                    {
                        animationParam.AcCur = CurState.Charge;
                    }

                    if (PGrid < 0)
                    {
                        animationParam.AcCur = CurState.Discharge;
                    }
                }

                // In Grid charging the battery is always charged; otherwise the sign of the
                // signed BattCurrent gives the direction.
                if (WorkState == 6)
                {
                    animationParam.BattCur = CurState.Charge;
                }
                else
                {
                    if (BattCurrent > 0)
                    {
                        animationParam.BattCur = CurState.Charge;
                    }

                    if (BattCurrent < 0)
                    {
                        animationParam.BattCur = CurState.Discharge;
                    }
                }

                ChargerAnimation(animationParam);

                // Published only after every rule has run; on an exception DevicesStates keeps
                // the value from the previous call.
                DevicesStates = animationParam;
            }
            catch (Exception e)
            {
                _logger.Info(e.Message);
                _logger.Info(e.StackTrace);
            }
        }

        /// <summary>
        /// Models that read the charger registers add the PV part here.
        /// </summary>
        protected virtual void ChargerAnimation(VarDevicePartsStates animationParam)
        {
        }

        /// <summary>
        /// Turns the raw inverter registers into text. State registers index a name list (last
        /// argument false); error and warning words go through sixteen-entry bit tables (true).
        /// </summary>
        protected override void Parse()
        {
            try
            {
                WorkStateStr = Infrastructure.Helper.ModbusValueConvter(WorkState, WorkStateArr, false);
                InverterRelayStateStr = Infrastructure.Helper.ModbusValueConvter(InverterRelayState, IsConnect, false);
                GridRelayStateStr = Infrastructure.Helper.ModbusValueConvter(GridRelayState, IsConnect, false);
                LoadRelayStateStr = Infrastructure.Helper.ModbusValueConvter(LoadRelayState, IsConnect, false);
                NLineRelayStateStr = Infrastructure.Helper.ModbusValueConvter(NLineRelayState, IsConnect, false);
                DCRelayStateStr = Infrastructure.Helper.ModbusValueConvter(DCRelayState, IsConnect, false);
                EarthRelayStateStr = Infrastructure.Helper.ModbusValueConvter(EarthRelayState, IsConnect, false);

                // Both error words are decoded and joined into one InverterErr text.
                var errStr1 = Infrastructure.Helper.ModbusValueConvter(ErrorMessage1, InvErr1Arr, true);
                var errStr2 = Infrastructure.Helper.ModbusValueConvter(ErrorMessage2, InvErr2Arr, true);
                InverterErr = Infrastructure.Helper.CombineString(new string[] { errStr1, errStr2 }, Environment.NewLine);
                InverterWarn = Infrastructure.Helper.ModbusValueConvter(WarningMessage1, InvWarn1Arr, true);
            }
            catch (Exception e)
            {
                _logger.Info(e.Message);
                _logger.Info(e.StackTrace);
            }
        }

        /// <summary>
        /// The tab views bind the device itself; one notification after each poll refreshes all
        /// their bindings.
        /// </summary>
        protected override void DoMore()
        {
            RaisePropertyChanged(string.Empty);
        }

        /// <summary>
        /// The order must match the device's WorkState codes, which Animation compares against.
        /// </summary>
        static readonly string[] WorkStateArr = new string[] { "PowerOn", "SelfTest", "OffGrid", "Grid-Tie", "ByPass", "Stop", "Grid charging" };
        /// <summary>
        /// Index 0 is "Disconnect" and 1 is "Connect"; the charger relays use it too.
        /// </summary>
        protected static readonly string[] IsConnect = new string[] { "Disconnect", "Connect" };
        /// <summary>
        /// Exactly sixteen entries, one for each bit of the word; empty strings fill unused bits.
        /// </summary>
        static readonly string[] InvErr1Arr = new string[] { "Fan is locked when inverter is off", "Inverter transformer over temperature", "battery voltage is too high", "battery voltage is too low", "Output short circuited", "Inverter output voltage is high", "Overload time out", "Inverter bus voltage is too high", "Bus soft start failed", "Main relay failed", "Inverter output voltage sensor error", "Inverter grid voltage sensor error", "Inverter output current sensor error", "Inverter grid current sensor error", "Inverter load current sensor error", "Inverter grid over current error" };
        static readonly string[] InvErr2Arr = new string[] { "Inverter radiator over temperature", "Solar charger battery voltage class error", "Solar charger current sensor error", "Solar charger current is uncontrollable", "Inverter grid voltage is low", "Inverter grid voltage is high", "Inverter grid under frequency", "Inverter grid over frequency", "Inverter over current protection error", "Inverter bus voltage is too low", "Inverter soft start failed", "Over DC voltage in AC output", "Battery connection is open", "Inverter control current sensor error", "Inverter output voltage is too low", "" };
        static readonly string[] InvWarn1Arr = new string[] { "Fan is locked when inverter is on.", "Fan2 is locked when inverter is on.", "Battery is over-charged.", "Low battery", "Overload", "Output power derating", "Solar charger stops due to low battery.", "Solar charger stops due to high PV voltage.", "Solar charger stops due to over load.", "Solar charger over temperature", "PV charger communication error.", "", "", "", "", "" };

        #region inverter settings and status

        /// <summary>
        /// machine type
        /// </summary>
        /// <remarks>readonly</remarks>
        [NotMapped()]
        [Modbus(20001, 1d, true)]
        public short MachineType { get; set; }
        /// <summary>
        /// serial number high
        /// </summary>
        [NotMapped()]
        [Modbus(20002, 1d, true)]
        public short SerialNumberHigh { get; set; }
        /// <summary>
        /// serial number low
        /// </summary>
        [NotMapped()]
        [Modbus(20003, 1d, true)]
        public short SerialNumberLow { get; set; }
        /// <summary>
        /// hardware version
        /// </summary>
        /// <remarks>readonly</remarks>
        [NotMapped()]
        [Modbus(20004, 1d, true)]
        public short HardwareVersion { get; set; }
        /// <summary>
        /// software version
        /// </summary>
        [NotMapped()]
        [Modbus(20005, 1d, true)]
        public short SoftwareVersion { get; set; }
        /// <summary>
        /// battery voltage calibration coefficient
        /// </summary>
        [NotMapped()]
        [Modbus(20009, 1d, true)]
        public short BatteryVoltageCalibrationCoefficient { get; set; }
        /// <summary>
        /// inverter voltage calibration coefficient
        /// </summary>
        [NotMapped()]
        [Modbus(20010, 1d, true)]
        public short InverterVoltageCalibrationCoefficient { get; set; }
        /// <summary>
        /// grid voltage calibration coefficient
        /// </summary>
        [NotMapped()]
        [Modbus(20011, 1d, true)]
        public short GridVoltageCalibrationCoefficient { get; set; }
        /// <summary>
        ///bus voltage calibration coefficient 
        /// </summary>
        [NotMapped()]
        [Modbus(20012, 1d, true)]
        public short BusVoltageCalibrationCoefficient { get; set; }
        /// <summary>
        /// control current calibration coefficient
        /// </summary>
        [NotMapped()]
        [Modbus(20013, 1d, true)]
        public short ControlCurrentCalibrationCoefficient { get; set; }
        /// <summary>
        /// inverter current calibration coefficient 
        /// </summary>
        [NotMapped()]
        [Modbus(20014, 1d, true)]
        public short InverterCurrentCalibrationCoefficient { get; set; }
        /// <summary>
        /// grid current calibration coefficient
        /// </summary>
        [NotMapped()]
        [Modbus(20015, 1d, true)]
        public short GridCurrentCalibrationCoefficient { get; set; }
        /// <summary>
        /// load current calibration coefficient
        /// </summary>
        [NotMapped()]
        [Modbus(20016, 1d, true)]
        public short LoadCurrentCalibrationCoefficient { get; set; }
        /// <summary>
        /// inverter offgrid work enable
        /// </summary>
        [NotMapped()]
        [Modbus(20101, 1d, true)]
        public short InverterOffgridWorkEnable { get; set; }
        /// <summary>
        /// inverter output voltage set
        /// </summary>
        [NotMapped()]
        [Modbus(20102, 1d, true)]
        public short InverterOutputVoltageSet { get; set; }
        /// <summary>
        /// inverter output frequency set
        /// </summary>
        [NotMapped()]
        [Modbus(20103, 1d, true)]
        public short InverterOutputFrequencySet { get; set; }
        /// <summary>
        /// inverter search mode enable
        /// </summary>
        [NotMapped()]
        [Modbus(20104, 1d, true)]
        public short InverterSearchModeEnable { get; set; }
        /// <summary>
        /// inverter discharger to grid enable
        /// </summary>
        [NotMapped()]
        [Modbus(20108, 1d, true)]
        public short InverterDischargerToGridEnable { get; set; }
        /// <summary>
        /// energy use mode
        /// </summary>
        [NotMapped()]
        [Modbus(20109, 1d, true)]
        public short EnergyUseMode { get; set; }
        /// <summary>
        /// grid standard
        /// </summary>
        [NotMapped()]
        [Modbus(20111, 1d, true)]
        public short GridProtectStandard { get; set; }
        /// <summary>
        /// solar energy use aim
        /// </summary>
        [NotMapped()]
        [Modbus(20112, 1d, true)]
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
        [Modbus(20142, 1d, true)]
        public short SystemSetting { get; set; }
        /// <summary>
        /// Charger source priority
        /// </summary>
        [NotMapped()]
        [Modbus(20143, 1d, true)]
        public short ChargerSourcePriority { get; set; }

        /// <summary>
        /// workstate
        /// </summary>
        /// <remarks>readonly</remarks>
        [NotMapped()]
        [Modbus(25201, 1d, true)]
        public short WorkState { get; set; }
        /// <summary>
        /// ACvoltage grade
        /// </summary>
        [Modbus(25202, 1d, true)]
        public short ACVoltageGrade { get; set; }
        /// <summary>
        /// rated power
        /// </summary>
        [Modbus(25203, 1d, true)]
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
        [Modbus(25213, 1d, true)]
        public short PInverter { get; set; }
        /// <summary>
        /// pgrid
        /// </summary>
        [Modbus(25214, 1d, true)]
        public short PGrid { get; set; }
        /// <summary>
        /// pload
        /// </summary>
        [Modbus(25215, 1d, true)]
        public short PLoad { get; set; }
        /// <summary>
        /// load percent
        /// </summary>
        [Modbus(25216, 1d, true)]
        public short LoadPercent { get; set; }
        /// <summary>
        ///  sinverter
        /// </summary>
        [Modbus(25217, 1d, true)]
        public short SInverter { get; set; }
        /// <summary>
        /// sgrid
        /// </summary>
        [Modbus(25218, 1d, true)]
        public short SGrid { get; set; }
        /// <summary>
        /// sload
        /// </summary>
        [Modbus(25219, 1d, true)]
        public short Sload { get; set; }
        /// <summary>
        /// qinverter
        /// </summary>
        [Modbus(25221, 1d, true)]
        public short Qinverter { get; set; }
        /// <summary>
        /// qgrid
        /// </summary>
        [Modbus(25222, 1d, true)]
        public short Qgrid { get; set; }
        /// <summary>
        /// qload
        /// </summary>
        [Modbus(25223, 1d, true)]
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
        [Modbus(25229, 1d, true)]
        public short InverterMaxNumber { get; set; }
        /// <summary>
        /// combine type
        /// </summary>
        [Modbus(25230, 1d, true)]
        public short CombineType { get; set; }
        /// <summary>
        /// inverter number
        /// </summary>
        [Modbus(25231, 1d, true)]
        public short InverterNumber { get; set; }
        /// <summary>
        /// dc radiator temperature
        /// </summary>
        [Modbus(25235, 1d, true)]
        public short DCRadiatorTemperature { get; set; }
        /// <summary>
        /// Inverter relay state
        /// </summary>
        [NotMapped()]
        [Modbus(25237, 1d, true)]
        public short InverterRelayState { get; set; }
        /// <summary>
        /// grid relay state
        /// </summary>
        [NotMapped()]
        [Modbus(25238, 1d, true)]
        public short GridRelayState { get; set; }
        /// <summary>
        /// load relay state
        /// </summary>
        [NotMapped()]
        [Modbus(25239, 1d, true)]
        public short LoadRelayState { get; set; }
        /// <summary>
        /// n line relay state
        /// </summary>
        [NotMapped()]
        [Modbus(25240, 1d, true)]
        public short NLineRelayState { get; set; }
        /// <summary>
        /// dc relay state
        /// </summary>
        [NotMapped()]
        [Modbus(25241, 1d, true)]
        public short DCRelayState { get; set; }
        /// <summary>
        /// earth relay state
        /// </summary>
        [NotMapped()]
        [Modbus(25242, 1d, true)]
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
        [Modbus(25273, 1d, true)]
        public short BattPower { get; set; }
        /// <summary>
        /// battery current
        /// </summary>
        [Modbus(25274, 1d, true)]
        public short BattCurrent { get; set; }
        /// <summary>
        /// battery SOC
        /// </summary>
        [Modbus(25275, 1d, true)]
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

        #region battery settings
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
        [Modbus(10110, 1d, true)]
        public short BatteryType { get; set; }
        /// <summary>
        /// battery ah
        /// </summary>
        [NotMapped()]
        [Modbus(10111, 1d, true)]
        public short BatteryAH { get; set; }
        #endregion
    }
}
