/*
 * Models one inverter as an entity whose properties are tied to Modbus register addresses by
 * attributes: live measurements from 15205 to 15239, settings and calibration from 20001 to 20240,
 * and read-backs from 25206 to 25330. Once raw register values are in those properties, Parse
 * turns some of them into display values: the serial number, version strings, work-state text,
 * cumulative energy built from two 16-bit words, error and warning codes, and a per-bit array of
 * the enable word. Animation uses the raw work state to set the flow directions for AC and PV.
 * Parse works from whatever the raw properties currently hold, so its results are current only
 * after those properties are filled. Properties with a backing field raise a change notification
 * only when the value actually changes, and properties without [NotMapped] are the ones included
 * in the database mapping.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.ComponentModel.DataAnnotations.Schema;
using Domin.Abstract;
using Domin.Mods;
using Infrastructure.Attributes;
using static Infrastructure.Helper;
using CALMENO.Controls.Mods;

namespace Domin.Entities
{
    /// <summary>
    /// Overrides three members of DeviceModelBase: Animation, Parse and ToString. Each Modbus
    /// attribute takes a register address and a second numeric argument, which is 1, 0.1, 0.01,
    /// 0.001 or 20 here, and a few also take false. Raw settings and status words are marked
    /// [NotMapped], while most live readings and all derived strings are left mapped.
    /// </summary>
    public sealed class Ph5000M : DeviceModelBase
    {
        /// <summary>
        /// 设备类别 3相到户和单相到户
        /// </summary>
        [NotMapped]
        public bool deviceType { get; set; }

        /// <summary>
        /// Work State
        /// </summary>
        [Modbus(15205, 1)]
        [Display(Name = "Work State")]
        [NotMapped]
        public int? WorkState { get; set; }

        /// <summary>
        /// Runs on the raw WorkState only. It does not depend on Parse having run, so the two
        /// methods can be called in either order.
        /// </summary>
        protected override void Animation()
        {
            // A new parts object is built on every call, so nothing from an earlier state carries
            // over. Load and battery are always shown as stopped on this model.
            var parts = new VarDevicePartsStates {LoadState = PartState.Stop, BattState = PartState.Stop};
            // WorkState 1 drives both AC and PV flow to the right. A null WorkState fails this
            // test and the next one, because a lifted comparison with null is false.
            if (WorkState == 1)
            {
                parts.AcCur = CurState.Right;
                parts.PvCur = CurState.Right;
            }
            // WorkState 3 reverses the AC flow and stops PV. Any other value, such as 0, 2, 4 or
            // 5, leaves AcCur and PvCur at the defaults of VarDevicePartsStates.
            if (WorkState == 3)
            {
                parts.AcCur = CurState.Left;
                parts.PvCur = CurState.Stop;
            }
            // The object is fully filled before it is assigned, so DevicesStates is replaced in
            // one step and never holds a half-set object.
            DevicesStates = parts;
        }

        /// <summary>
        /// Each step below reads raw register properties and writes one derived property. No step
        /// uses another step's output, so the steps can be reordered without changing the results.
        /// </summary>
        protected override void Parse()
        {
  
            #region 设备类别
            // The high serial word is padded to five digits and then searched for "0700". For
            // example, 700 becomes "00700" and matches, and 7001 becomes "07001" and also matches,
            // so both give false. A null word prints as "" and pads to "00000", so an unread
            // serial gives true.
            if (SerialnumberHigh.ToString().PadLeft(5, '0').Contains("0700"))
            {
                // deviceType is [NotMapped] and is set only here, so its value is whatever the
                // most recent Parse computed.
                deviceType = false;
            }
            else
            {
                deviceType = true;
            }
            #endregion

            // Each of the three words is padded to five digits, and the groups are joined with two
            // spaces. For example, 700, 12 and 345 give "00700  00012  00345". A null word becomes
            // "00000", so the result is never null.
            Serialnumber = SerialnumberHigh.ToString().PadLeft(5, '0') + "  " + SerialnumberMiddle.ToString().PadLeft(5, '0') + "  " + SerialnumberLow.ToString().PadLeft(5, '0');             //序列号
            // The External Software version register at 20005 goes through Ph5000SoftVerson, which
            // returns null when the register is unread.
            SoftwareversionStr = Ph5000SoftVerson(Softwareversion);                                             //软件版本号
            // The Hardware version register at 20004 goes through Ph5000HardVerson.
            HardwareversionStr = Ph5000HardVerson(Hardwareversion);                                             //硬件版本号

            // The helper imported statically from Infrastructure.Helper converts the raw state
            // using the six names in the private WorkStateArr. Animation branches on the same raw
            // value.
            WorkStateStr = ModbusValueConvter(WorkState, WorkStateArr);                                         //工作模式        
            // If either energy word is missing, the empty branch keeps TotalGenerateEnergy at its
            // previous value instead of clearing it. A partial read therefore leaves the last full
            // total on display.
            if (TotalGenerateEnergyHigh == null || TotalGenerateEnergyLow == null)
            {
            }
            else
            {
                // Each word prints as at least four uppercase hex digits, high word first, so the
                // pair forms one 32-bit value. For example, high 0x0001 and low 0x86A0 give
                // "000186A0", which is 100000.
                var temp = $"{TotalGenerateEnergyHigh:X4}{TotalGenerateEnergyLow:X4}";                                   //累计发电量
                // Convert.ToInt32 with base 16 reads eight hex digits as a signed 32-bit value. A
                // high word of 0x8000 or more therefore gives a negative number. The example
                // 100000 times 0.1 gives 10000.0.
                TotalGenerateEnergy = Convert.ToInt32(temp, 16) * 0.1;
            }

            // Both registers are read once into locals, so the two tests below are certain to see
            // the same pair of values.
            var tempError1 = Errormessage1;                        //错误信息1
            var tempError2 = Errormessage2;                        //错误信息2
            // This test and the next are exact complements, so exactly one of them sets Error on
            // every call. A null register never equals 0, so when one register is null and the
            // other is 0, or both are null, this branch runs and each null side is written as
            // "0000".
            if (!(tempError1 == 0 && tempError2 == 0))
            {
                // Register 2 is written first, which makes it the upper 16 bits of an eight-digit
                // hex code. For example, register 2 = 0x0001 and register 1 = 0x0200 give
                // "00010200". This order matches the Warning code built below.
                var errorMessageHex = (tempError2.HasValue ? $"{tempError2:X4}" : "0000") + (tempError1.HasValue ? $"{tempError1:X4}" : "0000");
                // This call passes the hex string together with ErrorMessageArr. The WorkStateStr
                // call above passed a nullable int instead, so two different overloads of the same
                // helper are in use.
                Error = ModbusValueConvter(errorMessageHex, ErrorMessageArr);
            }
            if (tempError1 == 0 && tempError2 == 0)
            {
                // When both registers read 0 there is no fault, so Error is cleared to an empty
                // string rather than null.
                Error = string.Empty;
            }
            // No texts are known for the warning bits, so the warning shows as its code, register 2
            // first as for Error; both 0 (or unread) clear it.
            Warning = (WarningMessage1 ?? 0) == 0 && (WarningMessage2 ?? 0) == 0 ? string.Empty : $"{WarningMessage2 ?? 0:X4}{WarningMessage1 ?? 0:X4}";

            // The first two version registers go through IntToAscii with width 2 and form the part
            // before the dash. Registers 3 to 5 follow, each as two-digit uppercase hex. A null
            // register among 3 to 5 adds nothing, because a null string concatenates as empty: 1,
            // null and 0x2A give "012A" after the dash. Values above 0xFF print more than two
            // digits.
            InternalSoftVersion = IntToAscii(SoftwareVersion1, 2) + IntToAscii(SoftwareVersion2, 2) + "-" + (SoftwareVersion3.HasValue ? $"{SoftwareVersion3:X2}" : null) + (SoftwareVersion4.HasValue ? $"{SoftwareVersion4:X2}" : null) + (SoftwareVersion5.HasValue ? $"{SoftwareVersion5:X2}" : null);               //内部软件版本号
            // The enable word is written in binary and padded to 16 digits, so 5 becomes
            // "0000000000000101". PadLeft never truncates, so a negative word gives 32 digits and
            // an array of 32 entries. The property is a non-nullable int, so an unread word is 0
            // and gives all zeros.
            var enableBits = Convert.ToString(INVerterFounctionEnable, 2).PadLeft(16, '0').ToCharArray();
            // Subtracting '0' turns each character into the number 0 or 1.
            INVerterFounctionEnableArr = enableBits.Select(c => c - '0').ToArray();
            // After the reverse, index 0 holds the least significant bit. For example, 5 gives 1,
            // 0, 1 followed by zeros, so the array can be indexed by bit number.
            Array.Reverse(INVerterFounctionEnableArr);
        }
      

        /// <summary>
        /// Returns the name of the Ph5000 enum value and uses no instance data, so every instance
        /// prints the same text.
        /// </summary>
        public override string ToString()
        {
            return DeviceType.Ph5000.ToString();
        }

        #region 寄存器

        /// <summary>
        /// Nineteen labels, with "Null" at index 0. "CQC" appears at both index 10 and index 13, so
        /// searching for a code by its label finds only index 10.
        /// </summary>
        public static readonly string[] GridtieSafetyTypeArr = { "Null", "VDE126", "TUV000", "AS4777-AUS", "CEI021", "SP1663", "XINA1", "N4105", "G83", "Ireland", "CQC", "Danmark", "G99", "CQC", "MEA", "PEA", "Poland","IEC","En50549-10"};

        /// <summary>
        /// Six labels, with "Q_MODE_NULL" at index 0. Because entries are reached by position,
        /// inserting a label shifts every label after it.
        /// </summary>
        public static readonly string[] OutputModeArr = { "Q_MODE_NULL", "Q_MODE_PF", "Q_MODE_PERCENT", "Q_MODE_Q_CONTROL_P", "Q_MODE_Q_CONTROL_U", "Q_MODE_PF_CONTROL_P" };

        /// <summary>
        /// Three labels in fixed order. A new mode has to be appended at the end so that existing
        /// indexes keep their meaning.
        /// </summary>
        public static readonly string[] PVInputSelectArr = { "Independent mppt mode", "Parallel mppt mode", "Dc source mode" };

        /// <summary>
        /// 本地PE控制
        /// </summary>
        public static readonly string[] LocalControlArr = { "Disable", "Enable" };

        /// <summary>
        /// Five labels. Indexes 1 to 3 name the 80%, 60% and 30% load adjust modes, and "exit
        /// adjust mode" is last, at index 4.
        /// </summary>
        public static readonly string[] AdjustModeSetArr = {"Normal Mode", "Adjust Mode 80% load", "Adjust Mode 60% load", "Adjust Mode 30% load", "exit adjust mode" };

        /// <summary>
        /// Two labels: "OFF" at index 0 and "ON" at index 1.
        /// </summary>
        public static readonly string[] DCModelArr = { "OFF", "ON" };

        /// <summary>
        /// Two labels: "Disable" at index 0 and "Enable" at index 1, the same pair as
        /// LocalControlArr.
        /// </summary>
        public static readonly string[] PfCharacteristicCurveArr = { "Disable", "Enable" };

        /// <summary>
        /// This table is private, so its only use is the WorkStateStr conversion in Parse. It holds
        /// six names, "PowerOn" through "Stop".
        /// </summary>
        private static readonly string[] WorkStateArr = { "PowerOn", "SelfTest", "OffGrid", "Grid-Tie", "ByPass", "Stop" };

        /// <summary>
        /// Thirty-two texts in index order from 0 to 31, the same count as the bits in the
        /// eight-digit code Parse builds from the two error registers. The blank entries at 0 to 7,
        /// 14 and 15 give no text. Changing the count breaks that match.
        /// </summary>
        public static readonly string[] ErrorMessageArr =
        {
            "",//0
            "",//1
            "",//2
            "",//3
            "",//4
            "",//5
            "",//6
            "",//7
            "SoftFwfault",
            "PE fault",
            "ARM_Com_Fault",
            "GRID CT FAULT",
            "STMF103 Com Fault",
            "SPD_Fault",
            "",//14
            "",//15
            "EEPROM_Fault", 
            "Relay Fault",
            "CurrentBalance_Fault", 
            "GFCI Damage", 
            "Hall Sensor Fault",  
            "CPU Communication Fault",  
            "Bus Voltage Fault",
            "Inverter Current Fault", 
            "No Utility", 
            "PV ISO Fault", 
            "GFCI High",
            "DCI High",
            "PV High Fault",
            "Grid Voltage Fault",
            "Grid Frequency Fault",
            "Inverter Temperature fault",
        };

        /// <summary>
        /// Public list of register addresses in the settings range. Most of them match Modbus
        /// addresses on properties in this class. Registers 20004 and 20005 are not in the list,
        /// and 20038 to 20041 each appear twice, so the length of the list is greater than the
        /// number of distinct addresses.
        /// </summary>
        public static readonly int[] AffectAddress =
        {
            20001,20002,20003,20006,20011,20015,20016,20017,20018,20019,20020,20023,20024,20025,
            20026,20027,20028,20029,20030,20031,20032,20034,20036,20037,20038,20039,20040,20041,
           20042,20043 ,20044 ,20045,20046, 20047,20038,20039,20040,20041,20100, 20101,20135,
            20136, 20160,  20161, 20165,  20166,  20167,
            20168,  20169, 20170, 20171,  20172,  20173,  20174,  20175,  20176, 20177,  20178,  20179,
           20180,20181, 20182, 20183, 20184, 20185, 20186, 20187, 20188, 20189, 20190, 20191, 20192, 20193,
            20194, 20195, 20196, 20197, 20198, 20199, 20201, 20202, 20203, 20205, 20206, 20207, 20211,
            20212, 20213, 20214,20216, 20217,20218, 20219,  20220,20221, 20222,   20223,20224,20225, 20226,20227,20228, 20229,20230,20231, 20232,20233,
            20234,  20235, 20236, 20237, 20238, 20239, 20240
        };
        #endregion

        #region 操作寄存器
        /// <summary>
        /// 矩阵功能使能
        /// </summary>
        [Modbus(20160, 1)]
        [Display(Name = "INVerter Founction Enable")]
        [NotMapped]
        public int INVerterFounctionEnable { get; set; }

        /// <summary>
        /// 矩阵功能标志
        /// </summary>
        [NotMapped]
        public int[] INVerterFounctionEnableArr { get; set; }

        /// <summary>
        /// 并网保护功能类别
        /// </summary>
        [Modbus(20161, 1)]
        [Display(Name = "Grid-tie Safety type")]
        [NotMapped]
        public int? GridTieSafetyType { get; set; }

        /// <summary>
        /// Grid LVP 1st Protection Value
        /// </summary>
        [Modbus(20165, 0.1)]
        [Display(Name = "Grid LVP 1st Protection Value")]
        [NotMapped]
        public double? GridLvp1stProtetionValue { get; set; }

        /// <summary>
        /// Grid LVP 1st Protection Time
        /// </summary>
        [Modbus(20166, 20)]
        [Display(Name = "Grid LVP 1st Protection Time")]
        [NotMapped]
        public int? GridLvp1stProtetionTime { get; set; }

        /// <summary>
        /// Grid OVP 1st Protection Value
        /// </summary>
        [Modbus(20167, 0.1)]
        [Display(Name = "Grid OVP 1st Protection Value")]
        [NotMapped]
        public double? GridOvp1stProtetionValue { get; set; }

        /// <summary>
        /// Grid OVP 1st Protection Time
        /// </summary>
        [Modbus(20168, 20)]
        [Display(Name = "Grid OVP 1st Protection Time")]
        [NotMapped]
        public int? GridOvp1stProtetionTime { get; set; }

        /// <summary>
        /// Grid LVP 2nd Protection Value
        /// </summary>
        [Modbus(20169, 0.1)]
        [Display(Name = "Grid LVP 2nd Protection Value")]
        [NotMapped]
        public double? GridLvp2ndProtetionValue { get; set; }

        /// <summary>
        /// Grid LVP 2nd Protection Time
        /// </summary>
        [Modbus(20170, 20)]
        [Display(Name = "Grid LVP 2nd Protection Time")]
        [NotMapped]
        public int? GridLvp2ndProtetionTime { get; set; }

        /// <summary>
        /// Grid OVP 2nd Protection Value
        /// </summary>
        [Modbus(20171, 0.1)]
        [Display(Name = "Grid OVP 2nd Protection Value")]
        [NotMapped]
        public double? GridOvp2ndProtetionValue { get; set; }

        /// <summary>
        /// Grid OVP 2nd Protection Time
        /// </summary>
        [Modbus(20172, 20)]
        [Display(Name = "Grid OVP 2nd Protection Time")]
        [NotMapped]
        public int? GridOvp2ndProtetionTime { get; set; }

        /// <summary>
        /// Frequency LFP 1st Protection Value
        /// </summary>
        [Modbus(20173, 0.01)]
        [Display(Name = "Frequency LFP 1st Protection Value")]
        [NotMapped]
        public double? FrequencyLfp1stProtectionValue { get; set; }

        /// <summary>
        /// Frequency  LFP 1st Protection Time
        /// </summary>
        [Modbus(20174, 20)]
        [Display(Name = "Frequency  LFP 1st Protection Time")]
        [NotMapped]
        public int? FrequencyLfp1stProtectionTime { get; set; }

        /// <summary>
        /// Frequency OFP 1st Protection Value
        /// </summary>
        [Modbus(20175, 0.01)]
        [Display(Name = "Frequency OFP 1st Protection Value")]
        [NotMapped]
        public double? FrequencyOfp1stProtectionValue { get; set; }

        /// <summary>
        /// Frequency  OFP 1st Protection Time
        /// </summary>
        [Modbus(20176, 20)]
        [Display(Name = "Frequency  OFP 1st Protection Time")]
        [NotMapped]
        public int? FrequencyOfp1stProtectionTime { get; set; }

        /// <summary>
        /// Frequency LFP 2nd Protection Value
        /// </summary>
        [Modbus(20177, 0.01)]
        [Display(Name = "Frequency LFP 2nd Protection Value")]
        [NotMapped]
        public double? FrequencyLfp2ndProtectionValue { get; set; }

        /// <summary>
        /// Frequency  LFP 2nd Protection Time
        /// </summary>
        [Modbus(20178, 20)]
        [Display(Name = "Frequency  LFP 2nd Protection Time")]
        [NotMapped]
        public int? FrequencyLfp2ndProtectionTime { get; set; }

        /// <summary>
        /// Frequency OFP 2nd Protection Value
        /// </summary>
        [Modbus(20179, 0.01)]
        [Display(Name = "Frequency OFP 2nd Protection Value")]
        [NotMapped]
        public double? FrequencyOfp2ndProtectionValue { get; set; }

        /// <summary>
        /// Frequency  OFP 2nd Protection Time
        /// </summary>
        [Modbus(20180, 20)]
        [Display(Name = "Frequency  OFP 2nd Protection Time")]
        [NotMapped]
        public int? FrequencyOfp2ndProtectionTime { get; set; }

        /// <summary>
        /// Freq Variation Rate Protection Value
        /// </summary>
        [Modbus(20181, 0.01)]
        [Display(Name = "Freq Variation Rate Protection Value")]
        [NotMapped]
        public double? FreqVariationRateProtectionValue { get; set; }

        /// <summary>
        /// P-U Time Constant
        /// </summary>
        [Modbus(20182, 0.1)]
        [Display(Name = "P-U Time Constant")]
        [NotMapped]
        public double? P_UTimeConstant { get; set; }

        /// <summary>
        /// Reconnect Time
        /// </summary>
        [Modbus(20183, 1)]
        [Display(Name = "Reconnect Time")]
        [ModbusValueScope(600, 10, 60)]
        [NotMapped]
        public int? ReconnectTime { get; set; }

        /// <summary>
        /// 开机延时时间
        /// </summary>
        [Modbus(20184, 1)]
        [Display(Name = "Start delay time ")]
        [NotMapped]
        public int? StartdelayTime { get; set; }

        /// <summary>
        /// P-U Curve Over Volt Start
        /// </summary>
        [Modbus(20185, 0.1)]
        [Display(Name = "P-U Curve Over Volt Start")]
        [NotMapped]
        public double? P_UCurveOverVoltStart { get; set; }

        /// <summary>
        /// P-U Curve Over Volt End Power
        /// </summary>
        [Modbus(20186, 0.1)]
        [Display(Name = "P-U Curve Over Volt End Power")]
        [NotMapped]
        public double? P_UCurveOverVoltEndPower { get; set; }


        /// <summary>
        /// P-U Curve Over Volt Stop
        /// </summary>
        [Modbus(20187, 0.1)]
        [Display(Name = "P-U Curve Over Volt Stop")]
        [NotMapped]
        public double? P_UCurveOverVoltStop { get; set; }

        /// <summary>
        /// Power Start speed %Pn/min
        /// </summary>
        [Modbus(20188, 1)]
        [Display(Name = "Power Start speed %Pn/min")]
        [NotMapped]
        public int? PowerStartSpeed { get; set; }

        /// <summary>
        /// Power Recover speed %Pn/min
        /// </summary>
        [Modbus(20189, 1)]
        [Display(Name = "Power Recover speed %Pn/min")]
        [NotMapped]
        public int? PowerRecoverSpeed { get; set; }

        /// <summary>
        /// Power Drop speed %Pn/min
        /// </summary>
        [Modbus(20190, 1)]
        [Display(Name = "Power Drop speed %Pn/min")]
        [NotMapped]
        public int? PowerDropSpeed { get; set; }

        /// <summary>
        /// Output Q Mode
        /// </summary>
        [Modbus(20191, 1)]
        [Display(Name = "Output Q Mode")]
        [NotMapped]
        public int? OutputQMode { get; set; }

        /// <summary>
        /// Active Power Setting
        /// </summary>
        [Modbus(20192, 1)]
        [Display(Name = "Active Power Setting")]
        [NotMapped]
        public int? ActivePowerSetting { get; set; }

        /// <summary>
        /// Reactive Power Setting
        /// </summary>
        [Modbus(20193, 1)]
        [Display(Name = "Reactive Power Setting")]
        [NotMapped]
        public int? ReactivePowerSetting { get; set; }

        /// <summary>
        /// PF Setting
        /// </summary>
        [Modbus(20194, 0.001)]
        [Display(Name = "PF Setting")]
        [NotMapped]
        public double? PfSetting { get; set; }

        /// <summary>
        /// The voltage pair 20195–20196 uses the 0.1 argument that the other voltage settings in
        /// this block also use. ConnectVacLow and ConnectVacHigh have no summary comment.
        /// </summary>
        [Modbus(20195, 0.1)]
        [Display(Name = "Connect Vac Low")]
        [NotMapped]
        public double? ConnectVacLow { get; set; }

        /// <summary>
        /// The high connect voltage is at the address right after the low one. ReconnectVacLow and
        /// ReconnectVacHigh at 20221 and 20222 form a similar pair.
        /// </summary>
        [Modbus(20196, 0.1)]
        [Display(Name = "Connect Vac High")]
        [NotMapped]
        public double? ConnectVacHigh { get; set; }

        /// <summary>
        /// The frequency pair 20197–20198 uses 0.01, like the protection frequencies at 20173 to
        /// 20181 and the reconnect frequencies at 20223 and 20224.
        /// </summary>
        [Modbus(20197, 0.01)]
        [Display(Name = "Connect Fac Low")]
        [NotMapped]
        public double? ConnectFacLow { get; set; }

        /// <summary>
        /// The last of the four connect limits. It is followed by the 10-minute average at 20199,
        /// and the date registers start at 20201.
        /// </summary>
        [Modbus(20198, 0.01)]
        [Display(Name = "Connect Fac High")]
        [NotMapped]
        public double? ConnectFacHigh { get; set; }

        /// <summary>
        /// ser the grid_OVP_limit_10min_average
        /// </summary>
        [Modbus(20199, 0.1)]
        [Display(Name = "Grid OVP 10min Average")]
        [NotMapped]
        public double? GridOvp10MinAverage { get; set; }

        /// <summary>
        /// Year
        /// </summary>
        [Modbus(20201, 1)]
        [Display(Name = "Year")]
        [NotMapped]
        public int? Year { get; set; }

        /// <summary>
        /// Month
        /// </summary>
        [Modbus(20202, 1)]
        [Display(Name = "Month")]
        [NotMapped]
        public int? Month { get; set; }

        /// <summary>
        /// Day
        /// </summary>
        [Modbus(20203, 1)]
        [Display(Name = "Day")]
        [NotMapped]
        public int? Day { get; set; }

        /// <summary>
        /// Hour
        /// </summary>
        [Modbus(20205, 1)]
        [Display(Name = "Hour")]
        [NotMapped]
        public int? Hour { get; set; }

        /// <summary>
        /// Minutes
        /// </summary>
        [Modbus(20206, 1)]
        [Display(Name = "Minutes")]
        [NotMapped]
        public int? Minutes { get; set; }

        /// <summary>
        /// Seconds
        /// </summary>
        [Modbus(20207, 1)]
        [Display(Name = "Seconds")]
        [NotMapped]
        public int? Seconds { get; set; }

        /// <summary>
        /// 开机
        /// </summary>
        [Modbus(20211, 1)]
        [Display(Name = "Inverter Run/Stop")]
        [NotMapped]
        public int? InverterRunStop { get; set; }

        /// <summary>
        /// 并网时N线断开功能
        /// </summary>
        [Modbus(20212, 1)]
        [Display(Name = "AC Grid N Disconnect Enable")]
        [NotMapped]
        public int? AcGridNDisconnectEnable { get; set; }

        /// <summary>
        /// Remove_the_accumulated_data
        /// </summary>
        [Modbus(20213, 1)]
        [Display(Name = "Remove the accumulated data")]
        [NotMapped]
        public int? Removetheaccumulateddata { get; set; }

        /// <summary>
        /// Reset_the_adjust_parameter
        /// </summary>
        [Modbus(20214, 1)]
        [Display(Name = "Reset the adjust parameter")]
        [NotMapped]
        public int? ResetTheAdjustParameter { get; set; }

        /// <summary>
        /// Power derate Over frequency start frequency
        /// </summary>
        [Modbus(20216, 0.01)]
        [Display(Name = "Power derate Over frequency start frequency")]
        [NotMapped]
        public double? PowerDerateOverFrequencyStartFrequency { get; set; }

        /// <summary>
        /// Power derate Over frequency stop frequency
        /// </summary>
        [Modbus(20217, 0.01)]
        [Display(Name = "Power derate Over frequency stop frequency")]
        [NotMapped]
        public double? PowerDerateOverFrequencyStopFrequency { get; set; }

        /// <summary>
        /// Power derate Over frequency Droop
        /// </summary>
        [Modbus(20218, 0.1)]
        [Display(Name = "Power derate Over frequency Droop")]
        [NotMapped]
        public double? PowerDerateOverFrequencyDroop { get; set; }

        /// <summary>
        /// Power derate Over frequency Delay Time
        /// </summary>
        [Modbus(20219, 20)]
        [Display(Name = "Power derate Over frequency Delay Time")]
        [NotMapped]
        public int? PowerDerateOverFrequencyDelayTime { get; set; }

        /// <summary>
        /// flash更新
        /// </summary>
        [Modbus(20220, 1)]
        [Display(Name = "flash update")]
        [NotMapped]
        public int? FlashUpdate { get; set; }

        /// <summary>
        /// Reconnect Vac Low
        /// </summary>
        [Modbus(20221, 0.1)]
        [Display(Name = "Reconnect Vac Low")]
        [NotMapped]
        public double? ReconnectVacLow { get; set; }

        /// <summary>
        /// Reconnect Vac High
        /// </summary>
        [Modbus(20222, 0.1)]
        [Display(Name = "Reconnect Vac High")]
        [NotMapped]
        public double? ReconnectVacHigh { get; set; }

        /// <summary>
        /// Reconnect Fac Low
        /// </summary>
        [Modbus(20223, 0.01)]
        [Display(Name = "Reconnect Fac Low")]
        [NotMapped]
        public double? ReconnectFacLow { get; set; }

        /// <summary>
        /// Reconnect Fac High
        /// </summary>
        [Modbus(20224, 0.01)]
        [Display(Name = "Reconnect Fac High")]
        [NotMapped]
        public double? ReconnectFacHigh { get; set; }

        /// <summary>
        /// PF-P Curve Power1s
        /// </summary>
        [Modbus(20225, 0.1)]
        [Display(Name = "PF-P Curve Power1s")]
        [NotMapped]
        public double? PF_P_CurvePower1s { get; set; }

        /// <summary>
        /// PF-P Curve Power2s
        /// </summary>
        [Modbus(20226, 0.1)]
        [Display(Name = "PF-P Curve Power2s")]
        [NotMapped]
        public double? PF_P_CurvePower2s { get; set; }

        /// <summary>
        /// PF-P Curve Power1l
        /// </summary>
        [Modbus(20227, 0.1)]
        [Display(Name = "PF-P Curve Power1l")]
        [NotMapped]
        public double? PF_P_CurvePower1l { get; set; }

        /// <summary>
        /// PF-P Curve Power2l
        /// </summary>
        [Modbus(20228, 0.1)]
        [Display(Name = "PF-P Curve Power2l")]
        [NotMapped]
        public double? PF_P_CurvePower2l { get; set; }

        /// <summary>
        /// QU_Curve_Lock_in_power_percentage
        /// </summary>
        [Modbus(20229, 0.1)]
        [Display(Name = "Q-U Curve LockIn Power Percentage")]
        [NotMapped]
        public double? Q_U_CurveLockInPowerPercentage { get; set; }

        /// <summary>
        /// QU_Curve_Lock_out_power_percentage
        /// </summary>
        [Modbus(20230, 0.1)]
        [Display(Name = "Q-U Curve LockOut Power Percentage")]
        [NotMapped]
        public double? Q_U_CurveLockOutPowerPercentage { get; set; }

        /// <summary>
        /// Q-U_Curve_Volt1_s
        /// </summary>
        [Modbus(20231, 0.1)]
        [Display(Name = "Q-U Curve Volt1s")]
        [NotMapped]
        public double? Q_U_CurveVolt1s { get; set; }

        /// <summary>
        /// Q-U_Curve_Volt2_s
        /// </summary>
        [Modbus(20232, 0.1)]
        [Display(Name = "Q-U Curve Volt2s")]
        [NotMapped]
        public double? Q_U_CurveVolt2s { get; set; }

        /// <summary>
        /// Q-U_Curve_Volt1_l
        /// </summary>
        [Modbus(20233, 0.1)]
        [Display(Name = "Q-U Curve Volt1l")]
        [NotMapped]
        public double? Q_U_CurveVolt1l { get; set; }

        /// <summary>
        /// Q-U_Curve_Volt2_l
        /// </summary>
        [Modbus(20234, 0.1)]
        [Display(Name = "Q-U Curve Volt2l")]
        [NotMapped]
        public double? Q_U_CurveVolt2l { get; set; }

        /// <summary>
        /// QP_Curve_Lockin_Volt
        /// </summary>
        [Modbus(20235, 0.1)]
        [Display(Name = "Q-P Curve LockIn Volt")]
        [NotMapped]
        public double? Q_P_CurveLockInVolt { get; set; }

        /// <summary>
        /// q-p_lockout_volt_percentage
        /// </summary>
        [Modbus(20236, 0.1)]
        [Display(Name = "Q-P Curve Lockout Volt")]
        [NotMapped]
        public double? Q_P_Curve_Lockout_Volt { get; set; }

        /// <summary>
        /// Q-P_Curve_Start_Power
        /// </summary>
        [Modbus(20237, 0.1)]
        [Display(Name = "Q-P Curve Start Power")]
        [NotMapped]
        public double? Q_P_CurveStartPower { get; set; }

        /// <summary>
        /// Q-Time_Constant
        /// </summary>
        [Modbus(20238, 0.1)]
        [Display(Name = "Q-Time Constant")]
        [NotMapped]
        public double? Q_TimeConstant { get; set; }

        /// <summary>
        /// Power under freq start freq 
        /// </summary>
        [Modbus(20239, 0.01)]
        [Display(Name = "Power under freq start freq ")]
        [NotMapped]
        public double? PowerUnderFreqStartFreq { get; set; }

        /// <summary>
        /// Power under freq Droop
        /// </summary>
        [Modbus(20240, 0.1)]
        [Display(Name = "Power under freq Droop")]
        [NotMapped]
        public double? PowerUnderFreqDroop { get; set; }

        #endregion
        #region 状态寄存器

        #region 内部版本号

        /// <summary>
        /// 内部软件版本1
        /// </summary>
        [Modbus(25206, 1)]
        [NotMapped]
        public int? SoftwareVersion1 { get; set; }

        /// <summary>
        /// 内部软件版本2
        /// </summary>
        [Modbus(25207, 1)]
        [NotMapped]
        public int? SoftwareVersion2 { get; set; }

        /// <summary>
        /// 内部软件版本3
        /// </summary>
        [Modbus(25208, 1)]
        [NotMapped]
        public int? SoftwareVersion3 { get; set; }

        /// <summary>
        /// 内部软件版本4
        /// </summary>
        [Modbus(25209, 1)]
        [NotMapped]
        public int? SoftwareVersion4 { get; set; }

        /// <summary>
        /// 软件版本5
        /// </summary>
        [Modbus(25210, 1)]
        [NotMapped]
        public int? SoftwareVersion5 { get; set; }

        /// <summary>
        /// Hard Fault
        /// </summary>
        [Modbus(25211,1)]
        [Display(Name = "Hard Fault")]
        [NotMapped]
        public int? HardFault { get; set; }

        /// <summary>
        /// This read-back has a backing field so that its setter can notify. It is still
        /// [NotMapped], unlike the temperature, meter and CT values that follow.
        /// </summary>
        private int? _activePowerRead;
        /// <summary>
        /// Active_power_read
        /// </summary>
        [Modbus(25212, 1)]
        [Display(Name = "Active Power Read")]
        [NotMapped]
        public int? ActivePowerRead
        {
            get { return _activePowerRead; }
            set
            {
                // Equals on two int? values boxes them. Two nulls compare as equal, so writing
                // null over null raises nothing.
                if (Equals(value, _activePowerRead)) return;
                _activePowerRead = value;
                // The field is stored before the notification, so a handler that reads the
                // property sees the new value.
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Read-back values from here through M3GridVoltRMS have no [NotMapped], so they are part
        /// of the mapped entity.
        /// </summary>
        private double? _inverterTemperature;
        /// <summary>
        /// Inverter_Temperature_Read
        /// </summary>
        [Modbus(25233, 0.1)]
        [Display(Name = "Inverter Temperature")]
        public double? InverterTemperature
        {
            get { return _inverterTemperature; }
            set
            {
                // Equals on double values treats NaN as equal to NaN, unlike ==, so writing NaN a
                // second time raises no second notification.
                if (Equals(value, _inverterTemperature)) return;
                _inverterTemperature = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// The environment temperature is at 25234, between the inverter temperature at 25233 and
        /// the DC radiator temperature at 25235, and all three use 0.1.
        /// </summary>
        private double? _environmentTemperature;
        /// <summary>
        /// Environment_Temperature_Read
        /// </summary>
        [Modbus(25234, 0.1)]
        [Display(Name = "Environment temperature")]
        public double? EnvironmentTemperature
        {
            get { return _environmentTemperature; }
            set
            {
                // The early return comes before the assignment, so an unchanged reading touches
                // neither the field nor any listener.
                if (Equals(value, _environmentTemperature)) return;
                _environmentTemperature = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// DC radiator temperature, the last of the three consecutive temperature registers.
        /// </summary>
        private double? _dCRadiatorTemperature;
        /// <summary>
        /// DC_Radiator_Temperature_Read
        /// </summary>
        [Modbus(25235, 0.1)]
        [Display(Name = "DC radiator temperature")]
        public double? DCRadiatorTemperature
        {
            get { return _dCRadiatorTemperature; }
            set
            {
                // The same change check as the other temperature setters: only a new value reaches
                // RaisePropertyChanged.
                if (Equals(value, _dCRadiatorTemperature)) return;
                _dCRadiatorTemperature = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Three meter phase currents at 25238, 25239 and 25240, in R, S, T order, all using 0.1.
        /// 25236 and 25237 are skipped after the temperatures.
        /// </summary>
        private double? _meterR_PhaseCurrentRms;
        /// <summary>
        /// Meter_R_PhaseCurrentRms_FFREG
        /// </summary>
        [Modbus(25238, 0.1)]
        [Display(Name = "Meter R_Phase Current Rms")]
        public double? MeterR_PhaseCurrentRms
        {
            get { return _meterR_PhaseCurrentRms; }
            set
            {
                // A repeated reading of the same current returns here without raising a
                // notification.
                if (Equals(value, _meterR_PhaseCurrentRms)) return;
                _meterR_PhaseCurrentRms = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// S phase of the meter current, at 25239.
        /// </summary>
        private double? _meterS_PhaseCurrentRms;
        /// <summary>
        /// Meter_S_PhaseCurrentRms_FFREG
        /// </summary>
        [Modbus(25239, 0.1)]
        [Display(Name = "Meter S_Phase Current Rms")]
        public double? MeterS_PhaseCurrentRms
        {
            get { return _meterS_PhaseCurrentRms; }
            set
            {
                if (Equals(value, _meterS_PhaseCurrentRms)) return;
                _meterS_PhaseCurrentRms = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// T phase of the meter current, at 25240. The external CT channels start at the next
        /// address.
        /// </summary>
        private double? _meterT_PhaseCurrentRms;
        /// <summary>
        /// Meter_T_PhaseCurrentRms_FFREG
        /// </summary>
        [Modbus(25240, 0.1)]
        [Display(Name = "Meter T_Phase Current Rms")]
        public double? MeterT_PhaseCurrentRms
        {
            get { return _meterT_PhaseCurrentRms; }
            set
            {
                if (Equals(value, _meterT_PhaseCurrentRms)) return;
                _meterT_PhaseCurrentRms = value;
                RaisePropertyChanged();
            }
        }


        /// <summary>
        /// External CT channels 1 to 3 at 25241 to 25243 use the same 0.1 argument as the meter
        /// phase currents.
        /// </summary>
        private double? _externalCT1CurrentRms;
        /// <summary>
        /// External_CT1_CurrentRms
        /// </summary>
        [Modbus(25241, 0.1)]
        [Display(Name = "External CT1 Current Rms")]
        public double? ExternalCT1CurrentRms
        {
            get { return _externalCT1CurrentRms; }
            set
            {
                if (Equals(value, _externalCT1CurrentRms)) return;
                _externalCT1CurrentRms = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Second external CT channel, at 25242.
        /// </summary>
        private double? _externalCT2CurrentRms;
        /// <summary>
        /// External_CT2_CurrentRms
        /// </summary>
        [Modbus(25242, 0.1)]
        [Display(Name = "External CT2 Current Rms")]
        public double? ExternalCT2CurrentRms
        {
            get { return _externalCT2CurrentRms; }
            set
            {
                if (Equals(value, _externalCT2CurrentRms)) return;
                _externalCT2CurrentRms = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Third external CT channel, at 25243.
        /// </summary>
        private double? _externalCT3CurrentRms;
        /// <summary>
        /// External_CT3_CurrentRms
        /// </summary>
        [Modbus(25243, 0.1)]
        [Display(Name = "External CT3 Current Rms")]
        public double? ExternalCT3CurrentRms
        {
            get { return _externalCT3CurrentRms; }
            set
            {
                if (Equals(value, _externalCT3CurrentRms)) return;
                _externalCT3CurrentRms = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Declared as double? but registered with the argument 1, unlike the other voltages in
        /// this class, which use 0.1.
        /// </summary>
        private double? _m3GridVoltRMS;
        /// <summary>
        /// M3GridVoltRMS
        /// </summary>
        [Modbus(25244, 1)]
        [Display(Name = "M3 Grid Volt RMS")]
        public double? M3GridVoltRMS
        {
            get { return _m3GridVoltRMS; }
            set
            {
                if (Equals(value, _m3GridVoltRMS)) return;
                _m3GridVoltRMS = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Total_Generate_Energy_high
        /// </summary>
        [Modbus(25257, 1, false)]
        [Display(Name = "Total Generate Energy  high")]
        [NotMapped]
        public int? TotalGenerateEnergyHigh { get; set; }

        /// <summary>
        /// Total_Generate_Energy_low
        /// </summary>
        [Modbus(25258, 1, false)]
        [Display(Name = "Total Generate Energy  low")]
        [NotMapped]
        public int? TotalGenerateEnergyLow { get; set; }

        /// <summary>
        /// This property has no Modbus attribute. Parse alone sets it, from the two words at 25257
        /// and 25258. Because of the change check in the setter, parsing the same two words again
        /// raises no notification.
        /// </summary>
        private double? _totalGenerateEnergy;
        /// <summary>
        /// Total_Generate_Energy
        /// </summary>
        [Display(Name = "Total Generate Energy")]
        [DisplayFormat(DataFormatString = "0KWH")]
        public double? TotalGenerateEnergy
        {
            get { return _totalGenerateEnergy; }
            set
            {
                // When either energy word is null, Parse does not reach this setter at all, so the
                // stored value is left as it was.
                if (Equals(value, _totalGenerateEnergy)) return;
                _totalGenerateEnergy = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Error_message_1
        /// </summary>
        [Modbus(25261, 1)]
        [Display(Name = "Error message 1")]
        [NotMapped]
        public int? Errormessage1 { get; set; }

        /// <summary>
        /// Error_message_2
        /// </summary>
        [Modbus(25262, 1)]
        [Display(Name = "Error message 2")]
        [NotMapped]
        public int? Errormessage2 { get; set; }

        /// <summary>
        /// Another [NotMapped] read-back with a backing field, at 25264, placed between the error
        /// registers at 25261 and 25262 and the warning registers at 25265 and 25266.
        /// </summary>
        private int? _connectTime;
        /// <summary>
        /// Connect_Time
        /// </summary>
        [Modbus(25264, 1)]
        [Display(Name = "Connect Time display")]
        [NotMapped]
        public int? ConnectTime
        {
            get { return _connectTime; }
            set
            {
                // Lifted == on int? treats null == null as true and null == 0 as false, so a
                // change from unread to 0 does raise a notification.
                if (value == _connectTime) return;
                _connectTime = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Warning_message_1
        /// </summary>
        [Modbus(25265, 1)]
        [Display(Name = "Warning message 1")]
        [NotMapped]
        public int? WarningMessage1 { get; set; }

        /// <summary>
        /// Warning_message_2
        /// </summary>
        [Modbus(25266, 1)]
        [Display(Name = "Warning message 2")]
        [NotMapped]
        public int? WarningMessage2 { get; set; }

        /// <summary>
        /// Unlike the total, today's energy comes from a single register at 25330 with 0.1 and has
        /// no Parse step.
        /// </summary>
        private double? _todayEnergy;
        /// <summary>
        /// Today_Energy
        /// </summary>
        [Modbus(25330, 0.1)]
        [Display(Name = "Today Energy")]
        public double? TodayEnergy
        {
            get { return _todayEnergy; }
            set
            {
                // A repeated daily figure returns here without raising a notification.
                if (Equals(value, _todayEnergy)) return;
                _todayEnergy = value;
                RaisePropertyChanged();
            }
        }
   
        #endregion
        #region 电表设置

        /// <summary>
        /// GridVoltageRPhaseCalibrationCoefficient
        /// </summary>
        [Modbus(20011, 0.1)]
        [NotMapped]
        public double? GridVoltageRPhaseCalibrationCoefficient { get; set; }

        /// <summary>
        /// GridCurrentRPhaseCalibrationCoefficient
        /// </summary>
        [Modbus(20015, 0.1)]
        [NotMapped]
        public double? GridCurrentRPhaseCalibrationCoefficient { get; set; }

        /// <summary>
        /// ExternalCT1CalibrationCoefficient
        /// </summary>
        [Modbus(20016, 0.1)]
        [NotMapped]
        public double? ExternalCT1CalibrationCoefficient { get; set; }

        /// <summary>
        /// ExternalCT2CalibrationCoefficient
        /// </summary>
        [Modbus(20017, 0.1)]
        [NotMapped]
        public double? ExternalCT2CalibrationCoefficient { get; set; }

        /// <summary>
        /// ExternalCT3CalibrationCoefficient
        /// </summary>
        [Modbus(20018, 0.1)]
        [NotMapped]
        public double? ExternalCT3CalibrationCoefficient { get; set; }

        /// <summary>
        /// MPPT1VoltageCalibrationCoefficient
        /// </summary>
        [Modbus(20019, 0.1)]
        [NotMapped]
        public double? MPPT1VoltageCalibrationCoefficient { get; set; }

        /// <summary>
        /// MPPT1CurrentCalibrationCoefficient1
        /// </summary>
        [Modbus(20020, 0.01)]
        [NotMapped]
        public double? MPPT1CurrentCalibrationCoefficient1 { get; set; }

        /// <summary>
        /// GridVoltageSPhaseCalibrationCoefficient
        /// </summary>
        [Modbus(20023, 0.1)]
        [NotMapped]
        public double? GridVoltageSPhaseCalibrationCoefficient { get; set; }

        /// <summary>
        /// GridCurrentSPhaseCalibrationCoefficient
        /// </summary>
        [Modbus(20024, 0.1)]
        [NotMapped]
        public double? GridCurrentSPhaseCalibrationCoefficient { get; set; }  

        /// <summary>
        /// GridVoltageTPhaseCalibrationCoefficient
        /// </summary>
        [Modbus(20025, 0.1)]
        [NotMapped]
        public double? GridVoltageTPhaseCalibrationCoefficient { get; set; }

        /// <summary>
        /// GridCurrentTPhaseCalibrationCoefficient
        /// </summary>
        [Modbus(20026, 0.1)]
        [NotMapped]
        public double? GridCurrentTPhaseCalibrationCoefficient { get; set; }

        /// <summary>
        /// MPPT2VoltageCalibrationCoefficient
        /// </summary>
        [Modbus(20031, 0.1)]
        [NotMapped]
        public double? MPPT2VoltageCalibrationCoefficient { get; set; }

        /// <summary>
        /// MPPT2CurrentCalibrationCoefficient1
        /// </summary>
        [Modbus(20032, 0.01)]
        [NotMapped]
        public double? MPPT2CurrentCalibrationCoefficient1 { get; set; }

        /// <summary>
        /// MPPT1CurrentCalibrationCoefficient2
        /// </summary>
        [Modbus(20037, 0.01)]
        [NotMapped]
        public double? MPPT1CurrentCalibrationCoefficient2 { get; set; }

        /// <summary>
        /// MPPT2CurrentCalibrationCoefficient2
        /// </summary>
        [Modbus(20038, 0.01)]
        [NotMapped]
        public double? MPPT2CurrentCalibrationCoefficient2 { get; set; }       

        /// <summary>
        /// AdjustModeSet
        /// </summary>
        [Modbus(20039, 1)]
        [NotMapped]
        public int? AdjustModeSet { get; set; }

        /// <summary>
        /// DCModel
        /// </summary>
        [Modbus(20040, 1)]
        [NotMapped]
        public double? DCModel { get; set; }

        /// <summary>
        /// GridPowerCalibrationCoefficient
        /// </summary>
        [Modbus(20041, 1)]
        [NotMapped]
        public double? GridPowerCalibrationCoefficient { get; set; }

        /// <summary>
        /// PVA1CurrentCalibrationCoefficient1
        /// </summary>
        [Modbus(20042, 0.01)]
        [NotMapped]
        public double? PVA1CurrentCalibrationCoefficient1 { get; set; }

        /// <summary>
        /// PVB1CurrentCalibrationCoefficient1
        /// </summary>
        [Modbus(20043, 0.01)]
        [NotMapped]
        public double? PVB1CurrentCalibrationCoefficient1 { get; set; }

        /// <summary>
        /// PVB2CurrentCalibrationCoefficient1
        /// </summary>
        [Modbus(20044, 0.01)]
        [NotMapped]
        public double? PVB2CurrentCalibrationCoefficient1 { get; set; }

        /// <summary>
        /// PVA1CurrentCalibrationCoefficient2
        /// </summary>
        [Modbus(20045, 0.01)]
        [NotMapped]
        public double? PVA1CurrentCalibrationCoefficient2 { get; set; }

        /// <summary>
        /// PVB1CurrentCalibrationCoefficient2
        /// </summary>
        [Modbus(20046, 0.01)]
        [NotMapped]
        public double? PVB1CurrentCalibrationCoefficient2 { get; set; }

        /// <summary>
        /// PVB2CurrentCalibrationCoefficient2
        /// </summary>
        [Modbus(20047, 0.01)]
        [NotMapped]
        public double? PVB2CurrentCalibrationCoefficient2 { get; set; }      

        /// <summary>
        /// DRM_Enable
        /// </summary>
        [Modbus(20100, 1)]
        [Display(Name = "DRM Enable")]
        [NotMapped]
        public int? DRMEnable { get; set; }

        /// <summary>
        /// PV_Input_Select
        /// </summary>
        [Modbus(20101, 1)]
        [Display(Name = "PV input select")]
        [NotMapped]
        public int? PVInputSelect { get; set; }

        /// <summary>
        /// 防逆流
        /// </summary>
        [Modbus(20135, 1)]
        [Display(Name = "anti-reflux")]
        [NotMapped]
        public int? Anti_Reflux { get; set; }

        /// <summary>
        /// Split_Phase_CT_Enable
        /// </summary>
        [Modbus(20136, 1)]
        [Display(Name = "Split Phase CT Enable")]
        [NotMapped]
        public int? SplitPhaseCTEnable { get; set; }
        #endregion
        #endregion

        #region 属性处理
        /// <summary>
        /// Prints the value as at least four uppercase hex digits, puts a space after the first
        /// two, and then inserts a dot at position 4. For example, 0x0123 gives "0123", then "01
        /// 23", then "01 2.3". A value above 0xFFFF prints five or more digits, and the two
        /// Substring calls keep only the first four.
        /// </summary>
        private string Ph5000SoftVerson(int? val)
        {
            // For a null input the conditional operator gives a null string, which the test below
            // returns unchanged.
            var temp = val?.ToString("X4");
            // A non-null result of X4 is never blank, so the whitespace test catches only the null
            // case.
            return (string.IsNullOrWhiteSpace(temp) ? temp :
                (temp.Substring(0, 2) + " " + temp.Substring(2, 2)).Insert(4, ".")
            );
        }

        /// <summary>
        /// Uses the first two decimal digits as major and minor: 12 gives "V 1.2", and 123 also
        /// gives "V 1.2" because the third digit is dropped. A single digit is the minor one: 5
        /// gives "V 0.5". Null returns null.
        /// </summary>
        private string Ph5000HardVerson(int? val)
        {
            // Padding to two digits makes sure temp[1] exists for a single-digit value. Null stays
            // null, so Format runs only when there are at least two characters.
            var temp = val?.ToString().PadLeft(2, '0');
            return string.IsNullOrEmpty(temp) ? temp : string.Format("V {0}.{1}", temp[0], temp[1]);
        }

        #region mods
   
        #region Pv1

        /// <summary>
        /// Live PV readings start here with three MPPT groups at consecutive addresses: voltage
        /// with 0.1, current with 0.01 and power with 1. The total follows at 15219.
        /// </summary>
        private double? _mPPT1Voltage;
        /// <summary>
        /// MPPT1 Voltage
        /// </summary>
        [Modbus(15210, 0.1)]
        [Display(Name = "MPPT1 Voltage")]
        public double? MPPT1Voltage
        {
            get { return _mPPT1Voltage; }
            set
            {
                // Voltage and current setters compare with Equals, and the power setters compare
                // with ==. Both treat null over null as no change.
                if (Equals(value, _mPPT1Voltage)) return;
                _mPPT1Voltage = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// MPPT1 current at 15211, between its voltage and its power.
        /// </summary>
        private double? _mPPT1Current;
        /// <summary>
        /// MPPT1 Current
        /// </summary>
        [Modbus(15211, 0.01)]
        [Display(Name = "MPPT1 Current")]
        public double? MPPT1Current
        {
            get { return _mPPT1Current; }
            set
            {
                if (Equals(value, _mPPT1Current)) return;
                _mPPT1Current = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Power values are int?, while voltages and currents are double?. A power reading is
        /// therefore stored as a whole number.
        /// </summary>
        private int? _mPPT1Power;
        /// <summary>
        /// MPPT1 Power
        /// </summary>
        [Modbus(15212, 1)]
        [Display(Name = "MPPT1 Power")]
        public int? MPPT1Power
        {
            get { return _mPPT1Power; }
            set
            {
                // Lifted == on int? notifies when the value changes between null and 0, just as
                // Equals would.
                if (value == _mPPT1Power) return;
                _mPPT1Power = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// The second MPPT group takes the same three-register layout at 15213 to 15215.
        /// </summary>
        private double? _mPPT2Voltage;
        /// <summary>
        /// MPPT2 Voltage
        /// </summary>
        [Modbus(15213, 0.1)]
        [Display(Name = "MPPT2 Voltage")]
        public double? MPPT2Voltage
        {
            get { return _mPPT2Voltage; }
            set
            {
                if (Equals(value, _mPPT2Voltage)) return;
                _mPPT2Voltage = value;
                RaisePropertyChanged();
            }
        }

        private double? _mPPT2Current;
        /// <summary>
        /// MPPT2 Current
        /// </summary>
        [Modbus(15214, 0.01)]
        [Display(Name = "MPPT2 Current")]
        public double? MPPT2Current
        {
            get { return _mPPT2Current; }
            set
            {
                if (Equals(value, _mPPT2Current)) return;
                _mPPT2Current = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// MPPT2 power at 15215, the last register of the second group.
        /// </summary>
        private int? _mPPT2Power;
        /// <summary>
        /// MPPT2 Power
        /// </summary>
        [Modbus(15215, 1)]
        [Display(Name = "MPPT2 Power")]
        public int? MPPT2Power
        {
            get { return _mPPT2Power; }
            set
            {
                if (value == _mPPT2Power) return;
                _mPPT2Power = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// The third MPPT group at 15216 to 15218 completes the pattern.
        /// </summary>
        private double? _mPPT3Voltage;
        /// <summary>
        /// MPPT3 Voltage
        /// </summary>
        [Modbus(15216, 0.1)]
        [Display(Name = "MPPT3 Voltage")]
        public double? MPPT3Voltage
        {
            get { return _mPPT3Voltage; }
            set
            {
                if (Equals(value, _mPPT3Voltage)) return;
                _mPPT3Voltage = value;
                RaisePropertyChanged();
            }
        }

        private double? _mPPT3Current;
        /// <summary>
        /// MPPT3 Current
        /// </summary>
        [Modbus(15217, 0.01)]
        [Display(Name = "MPPT3 Current")]
        public double? MPPT3Current
        {
            get { return _mPPT3Current; }
            set
            {
                if (Equals(value, _mPPT3Current)) return;
                _mPPT3Current = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// MPPT3 power at 15218, right before the total.
        /// </summary>
        private int? _mPPT3Power;
        /// <summary>
        /// MPPT3 Power
        /// </summary>
        [Modbus(15218, 1)]
        [Display(Name = "MPPT3 Power")]
        public int? MPPT3Power
        {
            get { return _mPPT3Power; }
            set
            {
                if (value == _mPPT3Power) return;
                _mPPT3Power = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// The total is read from its own register at 15219 and is not summed from the three MPPT
        /// powers here. It can therefore differ from their sum.
        /// </summary>
        private int? _mPPTTotalPower;
        /// <summary>
        /// MPPT Total Power
        /// </summary>
        [Modbus(15219, 1)]
        [Display(Name = "MPPT Total Power")]
        public int? MPPTTotalPower
        {
            get { return _mPPTTotalPower; }
            set
            {
                if (value == _mPPTTotalPower) return;
                _mPPTTotalPower = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// The bus and inverter voltages at 15220 and 15221 use 0.1, like the MPPT voltages.
        /// </summary>
        private double? _busVoltage;
        /// <summary>
        /// BUS voltage
        /// </summary>
        [Modbus(15220, 0.1)]
        [Display(Name = "BUS voltage")]
        public double? BusVoltage
        {
            get { return _busVoltage; }
            set
            {
                if (Equals(value, _busVoltage)) return;
                _busVoltage = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Inverter voltage at 15221. Register 15222 is skipped before SInverter.
        /// </summary>
        private double? _inverterVoltage;
        /// <summary>
        /// Inverter voltage
        /// </summary>
        [Modbus(15221, 0.1)]
        [Display(Name = "Inverter voltage")]
        public double? InverterVoltage
        {
            get { return _inverterVoltage; }
            set
            {
                if (Equals(value, _inverterVoltage)) return;
                _inverterVoltage = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// SInverter and Qinverter at 15223 and 15224 are int? with 1 and compare with ==.
        /// </summary>
        private int? _sInverter;
        /// <summary>
        /// SInverter
        /// </summary>
        [Modbus(15223, 1)]
        [Display(Name = "SInverter")]
        public int? SInverter
        {
            get { return _sInverter; }
            set
            {
                if (value == _sInverter) return;
                _sInverter = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Registers 15225 and 15226 are skipped between Qinverter and the grid voltages.
        /// </summary>
        private int? _qinverter;
        /// <summary>
        /// Qinverter
        /// </summary>
        [Modbus(15224, 1)]
        [Display(Name = "Qinverter")]
        public int? Qinverter
        {
            get { return _qinverter; }
            set
            {
                if (value == _qinverter) return;
                _qinverter = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Grid voltages for R, S and T at 15227 to 15229 use 0.1.
        /// </summary>
        private double? _vgird_R_RMS;
        /// <summary>
        /// Vgird_R(V) RMS
        /// </summary>
        [Modbus(15227, 0.1)]
        [Display(Name = "Vgird_R(V) RMS")]
        public double? Vgird_R_RMS
        {
            get { return _vgird_R_RMS; }
            set
            {
                if (Equals(value, _vgird_R_RMS)) return;
                _vgird_R_RMS = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// S phase grid voltage, at 15228.
        /// </summary>
        private double? _vgird_S_RMS;
        /// <summary>
        /// Vgird_S(V) RMS
        /// </summary>
        [Modbus(15228, 0.1)]
        [Display(Name = "Vgird_S(V) RMS")]
        public double? Vgird_S_RMS
        {
            get { return _vgird_S_RMS; }
            set
            {
                if (Equals(value, _vgird_S_RMS)) return;
                _vgird_S_RMS = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// T phase grid voltage, at 15229. The grid currents follow at 15230.
        /// </summary>
        private double? _vgird_T_RMS;
        /// <summary>
        /// Vgird_T(V) RMS
        /// </summary>
        [Modbus(15229, 0.1)]
        [Display(Name = "Vgird_T(V) RMS")]
        public double? Vgird_T_RMS
        {
            get { return _vgird_T_RMS; }
            set
            {
                if (Equals(value, _vgird_T_RMS)) return;
                _vgird_T_RMS = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Grid currents for R, S and T at 15230 to 15232 also use 0.1, unlike the MPPT and PV
        /// currents, which use 0.01.
        /// </summary>
        private double? _igird_R_RMS;
        /// <summary>
        /// Igird_R(A) RMS
        /// </summary>
        [Modbus(15230, 0.1)]
        [Display(Name = "Igird_R(A) RMS")]
        public double? Igird_R_RMS
        {
            get { return _igird_R_RMS; }
            set
            {
                if (Equals(value, _igird_R_RMS)) return;
                _igird_R_RMS = value;
                RaisePropertyChanged();
            }
        }

        private double? _igird_S_RMS;
        /// <summary>
        /// Igird_S(A) RMS
        /// </summary>
        [Modbus(15231, 0.1)]
        [Display(Name = "Igird_S(A) RMS")]
        public double? Igird_S_RMS
        {
            get { return _igird_S_RMS; }
            set
            {
                if (Equals(value, _igird_S_RMS)) return;
                _igird_S_RMS = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// T phase grid current, at 15232. Grid power follows at the next address.
        /// </summary>
        private double? _igird_T_RMS;
        /// <summary>
        /// Igird_T(A) RMS
        /// </summary>
        [Modbus(15232, 0.1)]
        [Display(Name = "Igird_T(A) RMS")]
        public double? Igird_T_RMS
        {
            get { return _igird_T_RMS; }
            set
            {
                if (Equals(value, _igird_T_RMS)) return;
                _igird_T_RMS = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Grid power at 15233 is int? with 1, like the MPPT powers.
        /// </summary>
        private int? _gridPower;
        /// <summary>
        /// Grid Power
        /// </summary>
        [Modbus(15233, 1)]
        [Display(Name = "Grid Power")]
        public int? GridPower
        {
            get { return _gridPower; }
            set
            {
                if (value == _gridPower) return;
                _gridPower = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Grid frequency uses 0.01, like the frequency settings in the 20000 range.
        /// </summary>
        private double? _gridFrequency;
        /// <summary>
        /// Grid Frequency
        /// </summary>
        [Modbus(15234, 0.01)]
        [Display(Name = "Grid Frequency")]
        public double? GridFrequency
        {
            get { return _gridFrequency; }
            set
            {
                if (Equals(value, _gridFrequency)) return;
                _gridFrequency = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Five PV string currents at 15235 to 15239, each using 0.01.
        /// </summary>
        private double? _pV1Current;
        /// <summary>
        /// PV1 Current
        /// </summary>
        [Modbus(15235, 0.01)]
        [Display(Name = "PV1 Current")]
        public double? PV1Current
        {
            get { return _pV1Current; }
            set
            {
                if (Equals(value, _pV1Current)) return;
                _pV1Current = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// The change check means each string current notifies separately, only when its own value
        /// changes.
        /// </summary>
        private double? _pV2Current;
        /// <summary>
        /// PV2 Current
        /// </summary>
        [Modbus(15236, 0.01)]
        [Display(Name = "PV2 Current")]
        public double? PV2Current
        {
            get { return _pV2Current; }
            set
            {
                if (Equals(value, _pV2Current)) return;
                _pV2Current = value;
                RaisePropertyChanged();
            }
        }

        private double? _pV3Current;
        /// <summary>
        /// PV3 Current
        /// </summary>
        [Modbus(15237, 0.01)]
        [Display(Name = "PV3 Current")]
        public double? PV3Current
        {
            get { return _pV3Current; }
            set
            {
                if (Equals(value, _pV3Current)) return;
                _pV3Current = value;
                RaisePropertyChanged();
            }
        }

        private double? _pV4Current;
        /// <summary>
        /// PV4 Current
        /// </summary>
        [Modbus(15238, 0.01)]
        [Display(Name = "PV4 Current")]
        public double? PV4Current
        {
            get { return _pV4Current; }
            set
            {
                if (Equals(value, _pV4Current)) return;
                _pV4Current = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// PV5 current at 15239, the last live register in this group.
        /// </summary>
        private double? _pV5Current;
        /// <summary>
        /// PV5 Current
        /// </summary>
        [Modbus(15239, 0.01)]
        [Display(Name = "PV5 Current")]
        public double? PV5Current
        {
            get { return _pV5Current; }
            set
            {
                if (Equals(value, _pV5Current)) return;
                _pV5Current = value;
                RaisePropertyChanged();
            }
        }
        #endregion
        #region Setting

        /// <summary>
        /// Serial number High
        /// </summary>
        [Modbus(20001, 1)]
        [Display(Name = "Serial number High")]
        [NotMapped]
        public int? SerialnumberHigh { get ; set ; }

        /// <summary>
        /// Serial number Middle  
        /// </summary>
        [Modbus(20002, 1)]
        [Display(Name = "Serial number Middle")]
        [NotMapped]
        public int? SerialnumberMiddle { get ; set ; }
        
        /// <summary>
        /// Serial number LOW
        /// </summary>
        [Modbus(20003, 1)]
        [Display(Name = "Serial number LOW")]
        [NotMapped]
        public int? SerialnumberLow { get ; set ; }

        /// <summary>
        /// Hardware version  
        /// </summary>
        [Modbus(20004, 1)]
        [Display(Name = "Hardware version")]
        [NotMapped]
        public int? Hardwareversion { get ; set ; }
 
        /// <summary>
        /// External Software version 
        /// </summary>
        [Modbus(20005, 1, false)]
        [Display(Name = "External Software version")]
        [NotMapped]
        public int? Softwareversion { get ; set ; }

        /// <summary>
        /// Modbus Addr
        /// </summary>
        [Modbus(20006, 1)]
        [Display(Name = "Modbus Addr")]
        [NotMapped]
        public int? ModbusAddr { get; set; }
        #endregion

        #region 状态寄存器

        /// <summary>
        /// Parse sets this from register 20004 through Ph5000HardVerson. String == compares
        /// content, so writing the same text again raises nothing.
        /// </summary>
        private string _hardwareversionStr;
        /// <summary>
        /// 硬件版本号
        /// </summary>
        [NotMapped]
        public string HardwareversionStr
        {
            get { return _hardwareversionStr; }
            set
            {
                // Parse calls this setter on every run, but listeners hear about it only when the
                // formatted text differs.
                if (value == _hardwareversionStr) return;
                _hardwareversionStr = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Parse sets this from register 20005 through Ph5000SoftVerson. It is null whenever that
        /// register is unread.
        /// </summary>
        private string _softwareversionStr;
        /// <summary>
        /// 软件版本号
        /// </summary>
        [NotMapped]
        public string SoftwareversionStr
        {
            get { return _softwareversionStr; }
            set
            {
                if (value == _softwareversionStr) return;
                _softwareversionStr = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Column(Order = 2) places this second among the mapped columns. When each serial word has
        /// at most five digits, Parse gives it 19 characters: three five-digit groups separated by
        /// double spaces.
        /// </summary>
        private string _serialnumber;
        /// <summary>
        /// 序列号
        /// </summary>
        [Column(Order = 2)]
        public string Serialnumber
        {
            get { return _serialnumber; }
            set
            {
                // Parse always writes a non-null string here, so this setter never receives null
                // from Parse.
                if (value == _serialnumber) return;
                _serialnumber = value;
                RaisePropertyChanged();
            }

        }

        /// <summary>
        /// Parse sets this to an empty string, not null, when both error registers are 0, and
        /// otherwise to the helper's text for the combined code.
        /// </summary>
        private string _error;
        /// <summary>
        /// 错误信息
        /// </summary>
        public string Error
        {
            get { return _error; }
            set
            {
                // Because one of the two error tests in Parse always runs, this setter is reached
                // on every Parse call.
                if (value == _error) return;
                _error = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Parse writes an empty string or the combined warning code. When both warning registers
        /// fit in 16 bits, the code is eight uppercase hex digits.
        /// </summary>
        private string _warning;
        /// <summary>
        /// 警告信息
        /// </summary>
        public string Warning
        {
            get { return _warning; }
            set
            {
                if (value == _warning) return;
                _warning = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Column(Order = 3) places the work-state text right after Serialnumber among the ordered
        /// columns.
        /// </summary>
        private string _workStateStr;
        /// <summary>
        /// 工作模式
        /// </summary>
        [Column(Order = 3)]
        public string WorkStateStr
        {
            get { return _workStateStr; }
            set
            {
                if (value == _workStateStr) return;
                _workStateStr = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Holds the internal version text that Parse builds from registers 25206 to 25210. It
        /// always contains the literal dash, even when every one of those registers is null.
        /// </summary>
        private string _internalSoftVersion;
        /// <summary>
        /// 内部软件版本
        /// </summary>
        public string InternalSoftVersion
        {
            get { return _internalSoftVersion; }
            set
            {
                // The change check uses string content, so rebuilding the same version text in
                // each Parse run stays silent.
                if (value == _internalSoftVersion) return;
                _internalSoftVersion = value;
                RaisePropertyChanged();
            }
        }
        #endregion
        #endregion
        #endregion
    }
}
