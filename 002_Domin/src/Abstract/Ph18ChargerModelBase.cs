using CALMENO.Controls.Mods;
using Infrastructure.Attributes;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Domin.Abstract
{
    /// <summary>
    /// The 18-series map with the solar charger: charger identity and calibration 10001-10008 and
    /// charger status 15201-15221, as Pv3500ProM and Ph1800M read it. Like its base it has no
    /// DbSet, so each derived model keeps its own table.
    /// </summary>
    public abstract class Ph18ChargerModelBase : Ph18SeriesModelBase
    {
        /// <summary>
        /// The PV part shows a flow only while the charger reports power.
        /// </summary>
        protected override void ChargerAnimation(VarDevicePartsStates animationParam)
        {
            if (ChargerPower != 0)
            {
                animationParam.PvCur = CurState.Discharge;
            }
        }

        /// <summary>
        /// Adds the charger texts to the inverter texts of the base.
        /// </summary>
        protected override void Parse()
        {
            base.Parse();
            try
            {
                ChargerWorkstateStr = Infrastructure.Helper.ModbusValueConvter(ChargerWorkstate, ChargerWorkstateArr, false);
                ChargingStateStr = Infrastructure.Helper.ModbusValueConvter(ChargingState, ChargingStateArr, false);
                MpptStateStr = Infrastructure.Helper.ModbusValueConvter(MpptState, MpptStateArr, false);
                BatteryRelayStr = Infrastructure.Helper.ModbusValueConvter(BatteryRelay, IsConnect, false);
                PVRelayStr = Infrastructure.Helper.ModbusValueConvter(PVRelay, IsConnect, false);
                // The high register counts thousands and the low one adds the rest: high 12 and low
                // 345 give "12345 KWH".
                AccumulatedPVPower = $"{AccumulatedPVPowerHigh * 1000 + AccumulatedPVPowerLow} KWH";
                AccumulatedTime = new TimeSpan(AccumulatedDay, AccumulatedHour, AccumulatedMinute, 0).ToString();
                ChgErrorMessageStr = Infrastructure.Helper.ModbusValueConvter(ChgErrorMessage, ChgErrorMessageArr, true);
                ChgWarningMessageStr = Infrastructure.Helper.ModbusValueConvter(ChgWarningMessage, ChgWarnMessageArr, true);
            }
            catch (Exception e)
            {
                _logger.Info(e.Message);
                _logger.Info(e.StackTrace);
            }
        }

        /// <summary>
        /// Indexes follow the codes of ChargerWorkstate, MpptState and ChargingState.
        /// </summary>
        static readonly string[] ChargerWorkstateArr = new string[] { "Initialization mode", "Selftest Mode", "Work Mode", "Stop Mode" };
        static readonly string[] MpptStateArr = new string[] { "Stop", "MPPT", "Current limiting" };
        static readonly string[] ChargingStateArr = new string[] { "Stop", "Absorb charge ", "Float charge" };
        static readonly string[] ChgErrorMessageArr = new string[] { "Hardware protection", "Over current", "Current sensor error", "Over temperature", "PV voltage is too high", "PV voltage is too low", "Battery voltage is too high", "Battery voltage is too Low", "Current is uncontrollable", "Parameter error", "", "", "", "", "", "" };
        static readonly string[] ChgWarnMessageArr = new string[] { "Fan Error", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "" };

        #region charger identity and calibration
        /// <summary>
        /// machine type
        /// </summary>
        /// <remarks>readonly</remarks>
        [NotMapped()]
        [Modbus(10001, 1d, true)]
        public short ChgMachineType { get; set; }
        /// <summary>
        /// serial number high
        /// </summary>
        [NotMapped()]
        [Modbus(10002, 1d, true)]
        public short ChgSerialNumberHigh { get; set; }
        /// <summary>
        /// serial number low
        /// </summary>
        [NotMapped()]
        [Modbus(10003, 1d, true)]
        public short ChgSerialNumberLow { get; set; }
        /// <summary>
        /// hardware version
        /// </summary>
        /// <remarks>readonly</remarks>
        [NotMapped()]
        [Modbus(10004, 1d, true)]
        public short ChgHardwareVersion { get; set; }
        /// <summary>
        /// software version
        /// </summary>
        [NotMapped()]
        [Modbus(10005, 1d, true)]
        public short ChgSoftwareVersion { get; set; }
        /// <summary>
        /// PV voltage calibration coefficient
        /// </summary>
        [NotMapped()]
        [Modbus(10006, 1d, true)]
        public short PVVoltageCC { get; set; }
        /// <summary>
        /// Battery voltage calibration coefficient
        /// </summary>
        [NotMapped()]
        [Modbus(10007, 1d, true)]
        public short BatteryColtageCC { get; set; }
        /// <summary>
        /// charger current calibration coefficient
        /// </summary>
        [NotMapped()]
        [Modbus(10008, 1d, true)]
        public short ChargerCurrentCC { get; set; }
        #endregion

        #region real time data
        /// <summary>
        /// charger work state
        /// </summary>
        /// <remarks>readonly</remarks>
        [Modbus(15201, 1d, true)]
        public short ChargerWorkstate { get; set; }
        /// <summary>
        /// mppt state
        /// </summary>
        /// <remarks>readonly</remarks>
        [Modbus(15202, 1d, true)]
        public short MpptState { get; set; }
        /// <summary>
        /// charging state
        /// </summary>
        /// <remarks>readonly</remarks>
        [Modbus(15203, 1d, true)]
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
        [Modbus(15208, 1d, true)]
        public short ChargerPower { get; set; }
        /// <summary>
        /// radiator temperature
        /// </summary>
        /// <remarks>readonly</remarks>
        [Modbus(15209, 1d, true)]
        public short RadiatorTemperature { get; set; }
        /// <summary>
        /// battery relay
        /// </summary>
        /// <remarks>readonly</remarks>
        [Modbus(15211, 1d, true)]
        public short BatteryRelay { get; set; }
        /// <summary>
        /// pv relay
        /// </summary>
        /// <remarks>readonly</remarks>
        [Modbus(15212, 1d, true)]
        public short PVRelay { get; set; }
        /// <summary>
        /// charger error message
        /// </summary>
        /// <remarks>readonly</remarks>
        [Modbus(15213, 1d, true)]
        public short ChgErrorMessage { get; set; }
        /// <summary>
        /// charger warngin message
        /// </summary>
        /// <remarks>readonly</remarks>
        [Modbus(15214, 1d, true)]
        public short ChgWarningMessage { get; set; }
        /// <summary>
        /// battery voltage grade
        /// </summary>
        /// <remarks>readonly</remarks>
        [Modbus(15215, 1d, true)]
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
        [Modbus(15217, 1d, true)]
        public short AccumulatedPVPowerHigh { get; set; }
        /// <summary>
        /// accumulated pv power low
        /// </summary>
        /// <remarks>readonly</remarks>
        [Modbus(15218, 1d, true)]
        public short AccumulatedPVPowerLow { get; set; }
        /// <summary>
        /// accumulated day
        /// </summary>
        /// <remarks>readonly</remarks>
        [Modbus(15219, 1d, true)]
        public short AccumulatedDay { get; set; }
        /// <summary>
        /// accumulated Hour
        /// </summary>
        /// <remarks>readonly</remarks>
        [Modbus(15220, 1d, true)]
        public short AccumulatedHour { get; set; }
        /// <summary>
        /// accumulated minute
        /// </summary>
        /// <remarks>readonly</remarks>
        [Modbus(15221, 1d, true)]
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
    }
}
