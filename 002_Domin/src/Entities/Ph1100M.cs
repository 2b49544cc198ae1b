/*
 * Maps one inverter's Modbus registers onto nullable properties and derives display text and part
 * states from them. Each Modbus attribute gives a property its register address, a ratio that
 * scales the raw word, and a read-only flag; NotMapped marks raw and intermediate values, and the
 * properties with a Column order make up the stored row. Parse builds the serial number, version
 * texts, battery type, energy totals and fault and warning texts from the raw values. Animation
 * reads the run flag, the SOC and whatever fault text Parse last wrote, and DoMore raises one
 * change notification so the view picks up both.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using CALMENO.Controls.Mods;
using Domin.Abstract;
using Infrastructure;
using Infrastructure.Attributes;

namespace Domin.Entities
{
    /// <summary>
    /// Model for the PH1100 inverter. Its register blocks share the Ph1000 map where they cover
    /// the same addresses (identity 20001-20005, battery 10105-10116, enables and times
    /// 20106-20161, clock 20201-20207, run/stop 20211, status 25206-25332), so those registers
    /// carry Ph1000M's names and scales. Parse turns them into display strings, and Animation turns
    /// them into part states.
    /// </summary>
    public sealed class Ph1100M : DeviceModelBase
    {
        /// <summary>
        /// Every nullable register starts as null and WarningMessage1 starts at 0, so a Parse
        /// before any read gives an empty serial number and no warning.
        /// </summary>
        public Ph1100M()
        {
        }

        /// <summary>
        /// Register addresses the enable, inverter and battery dialogs may write; each matches a
        /// Modbus attribute below.
        /// </summary>
        public static readonly int[] RegisterAddressWR = {
            10105, 10107, 10108, 10110, 10111, 10113, 10114, 10115, 10116,
            20201, 20202, 20203, 20205, 20206, 20207, 20211, 20106, 20108,
            20133, 20134, 20135, 20136, 20137, 20138, 20139, 20140, 20141, 20161,
            20213, 20215, 20216, 20001, 20002, 20003, 20039
        };

        /// <summary>
        /// Builds a new set of part states from the latest readings and assigns it in one step.
        /// The core shows whether the inverter runs (20211 is 1), or a warning while a fault is
        /// reported; the battery gauge shows the SOC.
        /// </summary>
        protected override void Animation()
        {
            VarDevicePartsStates deviceData = new VarDevicePartsStates();

            // A null InverterRunStop is not equal to 1, so before the flag is read the core shows
            // as disconnected.
            deviceData.CoreState = InverterRunStop == 1 ? PartState.Connected : PartState.Disconnected;
            // This check comes after the run state so that a fault overrides it. Parse empties
            // ErrorMessage only when both fault words read exactly 0.
            if (!string.IsNullOrEmpty(ErrorMessage))
            {
                deviceData.CoreState = PartState.Warning;
            }
            // The SOC is passed through unscaled because 25274 is read at ratio 1; it stays null
            // while unread.
            deviceData.Soc = BatterySoc;

            DevicesStates = deviceData;
        }

        /// <summary>
        /// Turns the raw register values into display text, as Ph1000M does.
        /// </summary>
        protected override void Parse()
        {
            //serialnumber
            SerialNumber = (SerialnumberHigh == null || SerialnumberMiddle == null ||
                            SerialnumberLow == null)
                ? ""
                : SerialnumberHigh.ToString().PadLeft(5, '0') +
                  SerialnumberMiddle.ToString().PadLeft(5, '0') + SerialnumberLow.ToString().PadLeft(5, '0');

            //Hardware Version: 123 reads "V1.23"
            HarderwareVersionStr = Hardwareversion == null ? "" : ("V" + Hardwareversion.ToString()).Insert(2, ".");

            //Software Version
            SoftwareVersionStr = Ph1100SoftVerson(Softwareversion);

            // Two ASCII pairs, a dash, then three hex bytes.
            InternalSoftwareVersionStr = Helper.IntToAscii(InternalSoftwareVersion1, 2) +
                                         Helper.IntToAscii(InternalSoftwareVersion2, 2) + "-" +
                                         InternalSoftwareVersion3?.ToString("X2") +
                                         InternalSoftwareVersion4?.ToString("X2") +
                                         InternalSoftwareVersion5?.ToString("X2");

            //Battery Type
            BatteryType = Helper.SelectToShow(BatteryTypeI, Ph1000M.BatteryTypeArr);

            // A total keeps its previous text while either half is missing.
            TotalRechargeEnergy = Energy(TotalRechargeEnergyHigh, TotalRechargeEnergyLow) ?? TotalRechargeEnergy;
            // Each pair stands alone, so a fully read recharge pair still updates while a
            // discharge pair is half read.
            TotalDischargeEnergy = Energy(TotalDischargeEnergyHigh, TotalDischargeEnergyLow) ?? TotalDischargeEnergy;
            TotalSellEnergy = Energy(TotalSellEnergyHigh, TotalSellEnergyLow) ?? TotalSellEnergy;
            // A generate pair of 0x0000 and 0x03E8 joins to 1000 counts, which is stored as the
            // text 100.
            TotalGenerateEnergy = Energy(TotalGenerateEnergyHigh, TotalGenerateEnergyLow) ?? TotalGenerateEnergy;

            // Register 2 is the upper half of the 32-bit fault word; a missing word counts as
            // "0000". Both words zero clear the text.
            if (Errormessage1 == 0 && Errormessage2 == 0)
            {
                // Both words must equal 0. A null word is not equal to 0, so until the fault
                // registers are read this branch is skipped and the lookup runs on 00000000.
                ErrorMessage = string.Empty;
            }
            else
            {
                // X4 on a short gives the two's-complement bits, so -32768 becomes 8000 rather
                // than a signed number.
                var errmessage1 = Errormessage1?.ToString("X4") ?? "0000";
                var errmessage2 = Errormessage2?.ToString("X4") ?? "0000";
                // The high word goes first, so Errormessage2 = 0x0001 and Errormessage1 = 0x0004
                // pass 00010004 to Helper.ModbusValueConvter with Ph1000M's fault table.
                ErrorMessage = Helper.ModbusValueConvter(errmessage2 + errmessage1, Ph1000M.ErrorMessageArr);
            }

            // warring message
            WarningMessage = WarningMessage1 != 0
                ? Helper.ModbusValueConvter(WarningMessage1.ToString("X4"), Ph1000M.WarnningMessageArr)
                : string.Empty;
        }

        /// <summary>
        /// The high and low words are joined as eight hex digits into one count of 0.1 kWh:
        /// 0x0001 and 0x0002 give 65538, which reads "6553.8". Null while either half is missing.
        /// </summary>
        private static string Energy(ushort? high, ushort? low)
        {
            // Returning null, not an empty string, is what lets the caller's ?? keep the earlier
            // text.
            if (high == null || low == null) return null;
            // Each ushort formats as exactly four hex digits, so the string equals high * 65536 +
            // low. The largest value, 0xFFFF and 0xFFFF, gives 4294967295, which still fits a
            // long.
            var energy = String.Format("{0:X4}{1:X4}", high, low);
            // The invariant culture fixes the decimal point as a dot, so the stored text has the
            // same form on every machine.
            return (Convert.ToInt64(energy, 16) * 0.1).ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        ///  SoftwareVersion, formatted as Ph1000M formats it
        /// </summary>
        private static string Ph1100SoftVerson(short? val)
        {
            // X4 renders the word as four hex digits, using two's complement when it is negative.
            // A null value gives null, which the check below returns unchanged.
            var strVer = val?.ToString("X4");
            // 0x0123 gives 0123, then 01 23, and the dot inserted at index 4 yields 01 2.3.
            return string.IsNullOrWhiteSpace(strVer)
                ? strVer
                : (strVer.Substring(0, 2) + " " + strVer.Substring(2, 2)).Insert(4, ".");
        }

        /// <summary>
        /// The tab view binds the device itself; one notification after each poll refreshes all
        /// its bindings.
        /// </summary>
        protected override void DoMore()
        {
            // An empty name is the INotifyPropertyChanged signal that every property changed, so
            // no property names need listing.
            RaisePropertyChanged(string.Empty);
        }

        /// <summary>
        /// A fixed model name used as the text of this device.
        /// </summary>
        public override string ToString()
        {
            // This model name is a literal here, not taken from the DeviceType enum.
            return "PH1100";
        }

        #region[Property]

        #region identity
        /// <summary>
        /// Parse pads each serial part to five digits, so parts 12, 345 and 6 give 000120034500006.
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
        /// The three serial parts, five digits each; "" while a part is missing. The data view
        /// groups the stored rows by it.
        /// </summary>
        [Display(Name = "Serial number")]
        [Column(Order = 2)]
        public string SerialNumber { get; set; }

        /// <summary>
        /// The dot always lands at index 2 of the V-prefixed text, so 45 gives V4.5 and a single
        /// digit 7 gives V7.
        /// </summary>
        [Modbus(20004, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "Hardware version")]
        [NotMapped]
        public short? Hardwareversion { get; set; }

        [Display(Name = "Hardware version")]
        [NotMapped]
        public string HarderwareVersionStr { get; set; }

        /// <summary>
        /// Ph1100SoftVerson reads this word as hex, not decimal, to build SoftwareVersionStr.
        /// </summary>
        [Modbus(20005, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "Software version")]
        [NotMapped]
        public short? Softwareversion { get; set; }

        [Display(Name = "Software version")]
        [NotMapped]
        public string SoftwareVersionStr { get; set; }

        /// <summary>
        /// Parse passes the first two of these words to Helper.IntToAscii with a length of 2, and
        /// writes the last three as at least two hex digits each. A null later part adds nothing to
        /// its slot, because a null string concatenates as empty.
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
        /// Carries neither NotMapped nor a Display name, unlike HarderwareVersionStr and
        /// SoftwareVersionStr.
        /// </summary>
        public string InternalSoftwareVersionStr { get; set; }
        #endregion

        #region battery settings
        /// <summary>
        /// Read at ratio 0.01, so a raw 4800 becomes 48 V; the other voltages in this block use the
        /// same scale.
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
        /// Current and capacity in this block stay at ratio 1, so the raw word is the amp or
        /// amp-hour count.
        /// </summary>
        [Modbus(10108, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "Max charger current")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} A")]
        public short? MaxChargerCurrent { get; set; }

        /// <summary>
        /// The raw code whose text Parse looks up in Ph1000M.BatteryTypeArr.
        /// </summary>
        [Modbus(10110, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "Battery type")]
        [NotMapped]
        public short? BatteryTypeI { get; set; }

        /// <summary>
        /// Only Parse fills this property, from the lookup; it has no register of its own.
        /// </summary>
        [NotMapped]
        public string BatteryType { get; set; }

        [Modbus(10111, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "Battery AH")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} AH")]
        public short? BatteryAh { get; set; }

        /// <summary>
        /// Index into Ph1000M.EnergyUseModeArr.
        /// </summary>
        [Modbus(10113, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "Energy use mode")]
        [NotMapped]
        public short? EnergyUseMode { get; set; }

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
        #endregion

        #region inverter settings
        /// <summary>
        /// Index into Ph1000M.DCMPPTModeSetArr.
        /// </summary>
        [Modbus(20039, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "DC MPPT Mode Set")]
        [NotMapped]
        public short? DCMPPTModeSet { get; set; }

        /// <summary>
        /// DYN inverter charger from grid(20106)              from 0-Disable ,1-Enable
        /// </summary>
        [Modbus(20106, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "Inverter charger from grid enable")]
        [NotMapped]
        public short? InverterChargerFromGridEnable { get; set; }

        /// <summary>
        /// DYN_Grid Power (20108)
        /// </summary>
        [Modbus(20108, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "Inverter discharger to grid enable")]
        [NotMapped]
        public short? InverterdDisChargerToGridEnable { get; set; }

        /// <summary>
        /// The start and end times below pack hours and minutes as HHMM: 1745 is 17:45.
        /// </summary>
        [Modbus(20133, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "Charger Start Time")]
        [NotMapped]
        public short? ChargerStartTime { get; set; }

        /// <summary>
        /// Uses the same HHMM packing as the start time, so 0 reads as 00:00.
        /// </summary>
        [Modbus(20134, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "Charger End Time")]
        [NotMapped]
        public short? ChargerEndTime { get; set; }

        [Modbus(20135, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "anti-reflux")]
        [NotMapped]
        public short? AntiReflux { get; set; }

        [Modbus(20136, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "Bypass")]
        [NotMapped]
        public short? Bypass { get; set; }

        /// <summary>
        /// The first discharge window uses the HHMM packing described at ChargerStartTime.
        /// </summary>
        [Modbus(20137, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "Discharger Start Time 1")]
        [NotMapped]
        public short? DischargerStartTime { get; set; }

        [Modbus(20138, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "Discharger End Time 1")]
        [NotMapped]
        public short? DischargerEndTime { get; set; }

        /// <summary>
        /// This second grid enable is followed by the second window's start and end at 20140 and
        /// 20141.
        /// </summary>
        [Modbus(20139, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "Inverter discharger to grid enable 2")]
        [NotMapped]
        public short? InverterDischargerToGridEnable2 { get; set; }

        [Modbus(20140, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "Discharger Start Time 2")]
        [NotMapped]
        public short? DischargerStartTime2 { get; set; }

        [Modbus(20141, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "Discharger End Time 2")]
        [NotMapped]
        public short? DischargerEndTime2 { get; set; }

        /// <summary>
        /// DYN_Gridtie(20161), an index into Ph1000M.GridtieSafetyTypeArr.
        /// </summary>
        [Modbus(20161, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "Gridtie Safety type")]
        [NotMapped]
        public short? GridTieSafetyType { get; set; }

        /// <summary>
        /// DYN_RTC_Year(20201) to DYN_RTC_Second(20207); 20204 is not read into a property.
        /// </summary>
        [Modbus(20201, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "Year")]
        [NotMapped]
        public short? Year { get; set; }

        [Modbus(20202, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "Month")]
        [NotMapped]
        public short? Month { get; set; }

        [Modbus(20203, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "Day")]
        [NotMapped]
        public short? Day { get; set; }

        [Modbus(20205, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "Hour")]
        [NotMapped]
        public short? Hour { get; set; }

        [Modbus(20206, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "Minutes")]
        [NotMapped]
        public short? Minutes { get; set; }

        [Modbus(20207, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "Seconds")]
        [NotMapped]
        public short? Seconds { get; set; }

        /// <summary>
        /// 1 runs the inverter, 0 stops it; the run/stop command toggles it.
        /// </summary>
        [Modbus(20211, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "Inverter Run/Stop")]
        [NotMapped]
        public short? InverterRunStop { get; set; }

        /// <summary>
        /// Listed in RegisterAddressWR, so it is among the addresses the dialogs may write.
        /// </summary>
        [Modbus(20213, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "Remove the accumulated data")]
        [NotMapped]
        public short? Removetheaccumulateddata { get; set; }

        /// <summary>
        /// Ratio 0.01: a raw 5020 reads 50.2 Hz, and the return frequency at 20216 scales the same
        /// way.
        /// </summary>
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
        #endregion

        #region status
        /// <summary>
        /// Signed here so that Entity Framework, which maps no unsigned type, stores it.
        /// </summary>
        [Modbus(25212, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "Active Power Read")]
        [Column(Order = 6)]
        [DisplayFormat(DataFormatString = "{0} %")]
        public short? ActivePowerRead { get; set; }

        /// <summary>
        /// Ratio 0.1: a raw 452 reads 45.2 ℃.
        /// </summary>
        [Modbus(25233, dataConvertRatio: 0.1, readOnly: true)]
        [Display(Name = "Inverter Temperature")]
        [Column(Order = 7)]
        [DisplayFormat(DataFormatString = "{0} ℃")]
        public double? InverterTemperature { get; set; }

        /// <summary>
        /// Each energy half is a raw ushort with no scale. Parse joins the pair and applies 0.1
        /// only to the whole, because halves scaled separately would no longer combine into one
        /// value.
        /// </summary>
        [Modbus(25245, dataConvertRatio: 1, readOnly: false)]
        [Display(Name = "Total Recharge Energy high")]
        [NotMapped]
        public ushort? TotalRechargeEnergyHigh { get; set; }

        [Modbus(25246, dataConvertRatio: 1, readOnly: false)]
        [Display(Name = "Total Recharge Energy low")]
        [NotMapped]
        public ushort? TotalRechargeEnergyLow { get; set; }

        /// <summary>
        /// Kept as text because Parse writes the joined total as an invariant-culture string.
        /// </summary>
        [Display(Name = "Total Recharge Energy")]
        [Column(Order = 8)]
        [DisplayFormat(DataFormatString = "{0} KWH")]
        public string TotalRechargeEnergy { get; set; }

        [Modbus(25247, dataConvertRatio: 1, readOnly: false)]
        [Display(Name = "Total Discharge Energy high")]
        [NotMapped]
        public ushort? TotalDischargeEnergyHigh { get; set; }

        [Modbus(25248, dataConvertRatio: 1, readOnly: false)]
        [Display(Name = "Total Discharge Energy low")]
        [NotMapped]
        public ushort? TotalDischargeEnergyLow { get; set; }

        [Display(Name = "Total Discharge Energy")]
        [Column(Order = 9)]
        [DisplayFormat(DataFormatString = "{0} KWH")]
        public string TotalDischargeEnergy { get; set; }

        [Modbus(25251, dataConvertRatio: 1, readOnly: false)]
        [Display(Name = "Total Sell Energy high")]
        [NotMapped]
        public ushort? TotalSellEnergyHigh { get; set; }

        [Modbus(25252, dataConvertRatio: 1, readOnly: false)]
        [Display(Name = "Total Sell Energy low")]
        [NotMapped]
        public ushort? TotalSellEnergyLow { get; set; }

        [Display(Name = "Total Sell Energy")]
        [Column(Order = 10)]
        [DisplayFormat(DataFormatString = "{0} KWH")]
        public string TotalSellEnergy { get; set; }

        [Modbus(25257, dataConvertRatio: 1, readOnly: false)]
        [Display(Name = "Total Generate Energy  high")]
        [NotMapped]
        public ushort? TotalGenerateEnergyHigh { get; set; }

        [Modbus(25258, dataConvertRatio: 1, readOnly: false)]
        [Display(Name = "Total Generate Energy  low")]
        [NotMapped]
        public ushort? TotalGenerateEnergyLow { get; set; }

        [Display(Name = "Total Generate Energy")]
        [Column(Order = 11)]
        [DisplayFormat(DataFormatString = "{0} KWH")]
        public string TotalGenerateEnergy { get; set; }

        /// <summary>
        /// The low 16 bits of the fault word. Errormessage2 supplies the high half.
        /// </summary>
        [Modbus(25261, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "Error message 1")]
        [NotMapped]
        public short? Errormessage1 { get; set; }

        [Modbus(25262, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "Error message 2")]
        [NotMapped]
        public short? Errormessage2 { get; set; }

        /// <summary>
        /// Stored with Column order 3. Animation treats any non-empty text here as a warning state
        /// of the core.
        /// </summary>
        [Display(Name = "Error message")]
        [Column(Order = 3)]
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Read in seconds at ratio 1; no code in this class derives text from it.
        /// </summary>
        [Modbus(25264, dataConvertRatio: 1, readOnly: false)]
        [NotMapped]
        [DisplayFormat(DataFormatString = "0s")]
        [Display(Name = "Connect Time display")]
        public ushort? ConnectTime { get; set; }

        /// <summary>
        /// This is the only non-nullable register, so an unread word is 0 and Parse shows no
        /// warning. Otherwise its four hex digits are looked up in Ph1000M.WarnningMessageArr.
        /// </summary>
        [Modbus(25265, dataConvertRatio: 1, readOnly: false)]
        [NotMapped]
        public ushort WarningMessage1 { get; set; }

        [Display(Name = "Warning message")]
        [Column(Order = 4)]
        public string WarningMessage { get; set; }

        /// <summary>
        /// Animation copies this value unchanged into the SOC of the part states.
        /// </summary>
        [Modbus(25274, dataConvertRatio: 1, readOnly: true)]
        [Display(Name = "Battery SOC")]
        [Column(Order = 5)]
        [DisplayFormat(DataFormatString = "{0} %")]
        public short? BatterySoc { get; set; }

        /// <summary>
        /// The daily totals are single words at ratio 0.1, so unlike the lifetime totals they need
        /// no joining: a raw 123 reads 12.3.
        /// </summary>
        [Modbus(25329, dataConvertRatio: 0.1, readOnly: true)]
        [Display(Name = "Daily Sell Energy")]
        [Column(Order = 12)]
        [DisplayFormat(DataFormatString = "{0} KWH")]
        public double? DailySellEnergy { get; set; }

        [Modbus(25330, dataConvertRatio: 0.1, readOnly: true)]
        [Display(Name = "Daily Generate Energy")]
        [Column(Order = 13)]
        [DisplayFormat(DataFormatString = "{0} KWH")]
        public double? DailyGenerateEnergy { get; set; }

        [Modbus(25331, dataConvertRatio: 0.1, readOnly: true)]
        [Display(Name = "Daily Recharge Energy")]
        [Column(Order = 14)]
        [DisplayFormat(DataFormatString = "{0} KWH")]
        public double? DailyRechargeEnergy { get; set; }

        [Modbus(25332, dataConvertRatio: 0.1, readOnly: true)]
        [Display(Name = "Daily Discharge Energy")]
        [Column(Order = 15)]
        [DisplayFormat(DataFormatString = "{0} KWH")]
        public double? DailyDischargeEnergy { get; set; }
        #endregion

        #region IV curve
        /// <summary>
        /// The IV scan the chart draws: 14 points, each a voltage (0.1 V, as Ph1000M.Pv1Voltage)
        /// followed by its current (0.01 A, as Ph1000M.Pv1Current), 25301-25328.
        /// </summary>
        [Modbus(25301, dataConvertRatio: 0.1, readOnly: true)]
        [Display(Name = "IV1 Voltage")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} V")]
        public double? Iv1Voltage { get; set; }

        /// <summary>
        /// Current points use the finer 0.01 ratio, so a raw 512 reads 5.12 A.
        /// </summary>
        [Modbus(25302, dataConvertRatio: 0.01, readOnly: true)]
        [Display(Name = "IV1 Current")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} A")]
        public double? Iv1Current { get; set; }

        [Modbus(25303, dataConvertRatio: 0.1, readOnly: true)]
        [Display(Name = "IV2 Voltage")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} V")]
        public double? Iv2Voltage { get; set; }

        [Modbus(25304, dataConvertRatio: 0.01, readOnly: true)]
        [Display(Name = "IV2 Current")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} A")]
        public double? Iv2Current { get; set; }

        [Modbus(25305, dataConvertRatio: 0.1, readOnly: true)]
        [Display(Name = "IV3 Voltage")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} V")]
        public double? Iv3Voltage { get; set; }

        [Modbus(25306, dataConvertRatio: 0.01, readOnly: true)]
        [Display(Name = "IV3 Current")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} A")]
        public double? Iv3Current { get; set; }

        [Modbus(25307, dataConvertRatio: 0.1, readOnly: true)]
        [Display(Name = "IV4 Voltage")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} V")]
        public double? Iv4Voltage { get; set; }

        [Modbus(25308, dataConvertRatio: 0.01, readOnly: true)]
        [Display(Name = "IV4 Current")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} A")]
        public double? Iv4Current { get; set; }

        [Modbus(25309, dataConvertRatio: 0.1, readOnly: true)]
        [Display(Name = "IV5 Voltage")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} V")]
        public double? Iv5Voltage { get; set; }

        [Modbus(25310, dataConvertRatio: 0.01, readOnly: true)]
        [Display(Name = "IV5 Current")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} A")]
        public double? Iv5Current { get; set; }

        [Modbus(25311, dataConvertRatio: 0.1, readOnly: true)]
        [Display(Name = "IV6 Voltage")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} V")]
        public double? Iv6Voltage { get; set; }

        [Modbus(25312, dataConvertRatio: 0.01, readOnly: true)]
        [Display(Name = "IV6 Current")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} A")]
        public double? Iv6Current { get; set; }

        [Modbus(25313, dataConvertRatio: 0.1, readOnly: true)]
        [Display(Name = "IV7 Voltage")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} V")]
        public double? Iv7Voltage { get; set; }

        [Modbus(25314, dataConvertRatio: 0.01, readOnly: true)]
        [Display(Name = "IV7 Current")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} A")]
        public double? Iv7Current { get; set; }

        [Modbus(25315, dataConvertRatio: 0.1, readOnly: true)]
        [Display(Name = "IV8 Voltage")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} V")]
        public double? Iv8Voltage { get; set; }

        [Modbus(25316, dataConvertRatio: 0.01, readOnly: true)]
        [Display(Name = "IV8 Current")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} A")]
        public double? Iv8Current { get; set; }

        [Modbus(25317, dataConvertRatio: 0.1, readOnly: true)]
        [Display(Name = "IV9 Voltage")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} V")]
        public double? Iv9Voltage { get; set; }

        [Modbus(25318, dataConvertRatio: 0.01, readOnly: true)]
        [Display(Name = "IV9 Current")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} A")]
        public double? Iv9Current { get; set; }

        [Modbus(25319, dataConvertRatio: 0.1, readOnly: true)]
        [Display(Name = "IV10 Voltage")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} V")]
        public double? Iv10Voltage { get; set; }

        [Modbus(25320, dataConvertRatio: 0.01, readOnly: true)]
        [Display(Name = "IV10 Current")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} A")]
        public double? Iv10Current { get; set; }

        [Modbus(25321, dataConvertRatio: 0.1, readOnly: true)]
        [Display(Name = "IV11 Voltage")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} V")]
        public double? Iv11Voltage { get; set; }

        [Modbus(25322, dataConvertRatio: 0.01, readOnly: true)]
        [Display(Name = "IV11 Current")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} A")]
        public double? Iv11Current { get; set; }

        [Modbus(25323, dataConvertRatio: 0.1, readOnly: true)]
        [Display(Name = "IV12 Voltage")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} V")]
        public double? Iv12Voltage { get; set; }

        [Modbus(25324, dataConvertRatio: 0.01, readOnly: true)]
        [Display(Name = "IV12 Current")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} A")]
        public double? Iv12Current { get; set; }

        [Modbus(25325, dataConvertRatio: 0.1, readOnly: true)]
        [Display(Name = "IV13 Voltage")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} V")]
        public double? Iv13Voltage { get; set; }

        [Modbus(25326, dataConvertRatio: 0.01, readOnly: true)]
        [Display(Name = "IV13 Current")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} A")]
        public double? Iv13Current { get; set; }

        [Modbus(25327, dataConvertRatio: 0.1, readOnly: true)]
        [Display(Name = "IV14 Voltage")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} V")]
        public double? Iv14Voltage { get; set; }

        /// <summary>
        /// This is the last point. Voltage and current alternate, so point n has its voltage at
        /// 25299 + 2n and its current one address above.
        /// </summary>
        [Modbus(25328, dataConvertRatio: 0.01, readOnly: true)]
        [Display(Name = "IV14 Current")]
        [NotMapped]
        [DisplayFormat(DataFormatString = "{0} A")]
        public double? Iv14Current { get; set; }
        #endregion

        #endregion
    }
}
