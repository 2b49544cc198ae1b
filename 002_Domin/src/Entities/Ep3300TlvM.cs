/*
 * Holds one inverter's Modbus register values and turns them into display text and part-state
 * values. Registers 30000–30050 carry real-time readings, and 31000–31201 carry settings and
 * calibration values, matching the groups in AffectedAttrs. Properties tagged NotMapped are left
 * out of the Entity Framework mapping, so only the rest are stored: mostly the measurements and
 * the text fields. Parse turns the code registers into text through lookup tables, and Animation
 * then reads those texts along with the raw codes to set the grid, load, battery and core states.
 * Animation relies on Parse having filled SystemFault and SystemAlarm first, because it searches
 * those strings for table entries.
 */
using CALMENO.Controls.Mods;
using Infrastructure;
using Infrastructure.Attributes;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using Domin.Abstract;

namespace Domin.Entities
{
    /// <summary>
    /// Overrides the Parse and Animation hooks of DeviceModelBase. Each Modbus attribute names a
    /// register address; the voltage, current and frequency readings held as double also carry a
    /// second argument of 0.1.
    /// </summary>
    public class Ep3300TlvM:DeviceModelBase
    {

        /// 机器类型
        [Modbus(30000)]
        [NotMapped]
        public ushort MaChineType { get; set; }
        /// 软件版本
        [Modbus(30001)]
        [NotMapped]
        public ushort SoftwareVersion { get; set; }
        /// <summary>
        /// Built by Parse from SoftwareVersion and stored, unlike the raw register, which is
        /// NotMapped.
        /// </summary>
        public string SoftwareVersionStr { get; set; }
        /// 工作状态
        [Modbus(30002)]
        [NotMapped]
        public ushort WorkState { get; set; }
        /// <summary>
        /// Text for WorkState, looked up in WorkStateArr by Parse.
        /// </summary>
        public string WorkStateStr { get; set; }
        /// 电池类型
        [Modbus(30003)]
        [NotMapped]
        public ushort BatClass { get; set; }
        /// 额定功率
        [Modbus(30004)]
        [NotMapped]
        public ushort RatedPower { get; set; }
        /// 电池电压
        [Modbus(30014,0.1)]
        public double BatteryVoltage { get; set; }
        /// 电池电流
        [Modbus(30015,0.1, true)]
        public double BatteryCurrent { get; set; }
        /// 电池温度
        [Modbus(30016, 1d, true)]
        public short BatteryTEMP { get; set; }
        /// 电池SOC
        [Modbus(30017, 1d, true)]
        public short BatterySOC { get; set; }
        /// 散热片温度
        [Modbus(30018, 1d, true)]
        public short RadiatorTEMP { get; set; }
        /// 变压器温度
        [Modbus(30019)]
        [NotMapped]
        public short TransformerTEMP { get; set; }
        /// 蜂鸣状态
        [Modbus(30020)]
        [NotMapped]
        public ushort BuzzerState { get; set; }
        public string BuzzerStateStr { get; set; }
        /// 系统故障ID
        [Modbus(30021)]
        [NotMapped]
        public ushort SystemFaultID { get; set; }
        /// <summary>
        /// Fault text that Parse builds from SystemFaultID, or an empty string when the ID is 0.
        /// Animation calls Contains on it whenever the ID is nonzero, so Parse must have run first.
        /// </summary>
        public string SystemFault { get; set; }
        /// 系统告警ID
        [Modbus(30022)]
        [NotMapped]
        public ushort SystemAlarmID { get; set; }
        /// <summary>
        /// Alarm text that Parse builds from SystemAlarmID with SystemWarnningArr. It is empty for
        /// ID 0 and is searched by Animation in the same way as SystemFault.
        /// </summary>
        public string SystemAlarm { get; set; }
        /// 充电标志位
        [Modbus(30024)]
        [NotMapped]
        public ushort GridChargeFlag { get; set; }
        /// 市电状态
        [Modbus(30025)]
        [NotMapped]
        public ushort GridState { get; set; }
        /// <summary>
        /// Text for GridState, looked up in GridStateArr by Parse.
        /// </summary>
        public string GridStateStr { get; set; }
        /// 输入电压
        [Modbus(30032, 0.1)]
        public double InputVoltage { get; set; }
        /// 输入频率
        [Modbus(30033, 0.1)]
        public double InputFrequency { get; set; }
        /// L1输出电压
        [Modbus(30036, 0.1)]
        public double L1OutputVoltage { get; set; }
        /// L1输出电流
        [Modbus(30037, 0.1)]
        public double L1OutputCurrent { get; set; }
        /// L1负载有功功率
        [Modbus(30038, 1d, true)]
        public short L1OutputPLoad { get; set; }
        /// L1负载视在功率
        [Modbus(30039, 1d, true)]
        public short L1OutputSLoad { get; set; }
        /// L1负载百分比
        [Modbus(30040, 1d, true)]
        public short L1OuputLoadPercent { get; set; }
        /// L2输出电压
        [Modbus(30041, 0.1)]
        public double L2OutputVoltage { get; set; }
        /// L2输出电流
        [Modbus(30042, 0.1)]
        public double L2OutputCurrent { get; set; }
        /// L2负载有功功率
        [Modbus(30043, 1d, true)]
        public short L2OutputPLoad { get; set; }
        /// L2负载视在功率
        [Modbus(30044, 1d, true)]
        public short L2OutputSLoad { get; set; }
        /// L2负载百分比
        [Modbus(30045, 1d, true)]
        public short L2OutputLoadPercent { get; set; }
        /// 输出12电压
        [Modbus(30046,0.1)]
        public double L12OutputVoltage { get; set; }
        /// 输出频率
        [Modbus(30047, 0.1)]
        public double OutputFrequency { get; set; }
        /// 总负载有功功率
        [Modbus(30048, 1d, true)]
        public short TotalPLoad { get; set; }
        /// 总负载视在功率
        [Modbus(30049, 1d, true)]
        public short TotalSLoad { get; set; }
        /// 总负载百分比
        [Modbus(30050)]
        [NotMapped]
        public ushort TotalLoadPercent { get; set; }

        /// 电网频率类型
        [Modbus(31000)]
        [NotMapped]
        public ushort GridFrequencyType { get; set; }
        /// 电网电压类型
        [Modbus(31001)]
        [NotMapped]
        public ushort GridVoltageType { get; set; }
        /// 关机电压
        [Modbus(31002, 0.1)]
        [NotMapped]
        public double ShutdownVoltage { get; set; }
        /// 吸收充电电压
        [Modbus(31003, 0.1)]
        [NotMapped]
        public double AbsorptionChargeVoltage { get; set; }
        /// 浮充电电压
        [Modbus(31004, 0.1)]
        [NotMapped]
        public double FloatChargeVoltage { get; set; }
        /// 批量电流
        [Modbus(31005)]
        [NotMapped]
        public ushort BulkCurrent { get; set; }
        /// 蜂鸣器
        [Modbus(31006)]
        [NotMapped]
        public ushort Buzzer { get; set; }
        /// 市电充电使能
        [Modbus(31007)]
        [NotMapped]
        public ushort EnableGridCharge { get; set; }
        /// 背光使能
        [Modbus(31009)]
        [NotMapped]
        public ushort EnableBacklight { get; set; }
        /// 逆变侧2顺序
        [Modbus(31014, 0.1)]
        [NotMapped]
        public double Point2Inv { get; set; }
        /// 电网侧2顺序
        [Modbus(31015, 0.1)]
        [NotMapped]
        public double Point2Grid { get; set; }
        /// 节能模式使能
        [Modbus(31020)]
        [NotMapped]
        public ushort PowerSavingModeEnable { get; set; }
        /// 探索时间
        [Modbus(31021)]
        [NotMapped]
        public ushort SearchTime { get; set; }
        /// 输出源优先级
        [Modbus(31022)]
        [NotMapped]
        public ushort OutputSourcePriority { get; set; }
        /// AC输入电压范围
        [Modbus(31023)]
        [NotMapped]
        public ushort ACInputVoltageRange { get; set; }
        /// 电池电压校准系数
        [Modbus(31100)]
        [NotMapped]
        public ushort BatteryVoltageCalibrationCoefficient { get; set; }
        /// 电池电流校准系数
        [Modbus(31101)]
        [NotMapped]
        public ushort BatteryCurrentCalibrationCoefficient { get; set; }
        /// L1输入电压校准系数
        [Modbus(31111)]
        [NotMapped]
        public ushort L1InputVoltageCalibrationCoefficient { get; set; }
        /// L1输出电压校准系数
        [Modbus(31112)]
        [NotMapped]
        public ushort L1OutputVoltageCalibrationCoefficient { get; set; }
        /// L1负载电流校准系数
        [Modbus(31113)]
        [NotMapped]
        public ushort L1LoadCurrentCalibrationCoefficient { get; set; }
        /// L2输入电压校准系数
        [Modbus(31114)]
        [NotMapped]
        public ushort L2InputVoltageCalibrationCoefficient { get; set; }
        /// L2输出电压校准系数
        [Modbus(31115)]
        [NotMapped]
        public ushort L2OutputVoltageCalibrationCoefficient { get; set; }
        /// L2负载电流校准系数
        [Modbus(31116)]
        [NotMapped]
        public ushort L2LoadCurrentCalibrationCoefficient { get; set; }
        /// 逆变器设备序列号（高位）
        [Modbus(31200)]
        [NotMapped]
        public ushort InverterSerialNumberHigh { get; set; }
        /// 逆变器设备序列号（低位）
        [Modbus(31201)]
        [NotMapped]
        public ushort InverterSerialNumberLow { get; set; }
        public string SerialNumbe { get; set; }

        /// <summary>
        /// Works out the grid, load, battery and core states from the current register values. Each
        /// state is first held in a local and copied to the public properties only at the end, so
        /// every property is assigned once per call, carrying the final result of all the overrides
        /// below.
        /// </summary>
        protected override void Animation()
        {
            // Starting values; ac and the two loads stay Idle unless a branch below changes them.
            PartState ac=PartState.Idle, load1 = PartState.Idle, load2 = PartState.Idle,core=PartState.Idle, bat = PartState.Idle;
            CurState load1Cur = CurState.Idle, load2Cur = CurState.Idle, batCur = CurState.Idle, acCur = CurState.Idle;
            // WorkState 2 marks grid input as Normal with current flowing IN. The GridState switch
            // below replaces ac for codes 0, 1 and 2, so this branch decides ac only for other
            // grid codes, while acCur stays IN either way.
            if (WorkState == 2)
            {
                ac = PartState.Normal;
                acCur = CurState.IN;
            }
            // Code 0 gives Idle and 1 gives Normal; code 2, listed as Abnormal in GridStateArr,
            // gives Working. Any other code keeps ac as it was set above.
            switch (GridState)
            {
                case 0: ac = PartState.Idle;break;
                case 1:ac = PartState.Normal;break;
                case 2: ac = PartState.Working;break;
                default:;break;
            }
            // A line counts as loaded when its apparent-power register is above zero; a zero or
            // negative reading leaves both its state and its current Idle.
            if (L1OutputSLoad > 0)
            {
                load1 = PartState.Normal;
                load1Cur = CurState.OUT;
            }
            else
            {
                load1 = PartState.Idle;
                load1Cur = CurState.Idle;
            }
            if (L2OutputSLoad > 0)
            {
                load2 = PartState.Normal;
                load2Cur = CurState.OUT;
            }
            else
            {
                load2 = PartState.Idle;
                load2Cur = CurState.Idle;
            }
            // The battery is shown Normal unless a fault or alarm below raises it to Working.
            bat = PartState.Normal;
            // GridChargeFlag 1 gives OUT; any other value, including 0, gives IN.
            batCur=GridChargeFlag==1?CurState.OUT:CurState.IN;
            // Entry 3 of WorkStateArr is STOP; that code makes the core Working.
            core = WorkState == 3 ? PartState.Working : PartState.Normal;
            // Any nonzero fault ID marks the core Working, overriding the WorkState result above.
            if (SystemFaultID != 0)
            {
                core = PartState.Working;
                // SystemFaultArr is keyed by fault code, so [3] and [4] are the keys for battery
                // voltage too high and too low, not positions. Contains matches them anywhere
                // inside the fault text.
                if (SystemFault.Contains(SystemFaultArr[3]) || SystemFault.Contains(SystemFaultArr[4]))
                {
                    bat = PartState.Working;
                }
                // Key 7 is overload. A load line becomes Working only if its percent is also above
                // 100; for example, an overload with both lines at exactly 100 changes neither
                // load state.
                if (SystemFault.Contains(SystemFaultArr[7]))
                {
                    if (L1OuputLoadPercent > 100)
                    {
                        load1 = PartState.Working;
                    }
                    if (L2OutputLoadPercent > 100)
                    {
                        load2 = PartState.Working;
                    }
                }
            }
            // An alarm also raises the core to Working, even with no fault present.
            if (SystemAlarmID != 0)
            {
                core = PartState.Working;
                // SystemWarnningArr is a plain array indexed from 0: [1] is battery over
                // temperature, [2] is battery voltage too high and [3] is too low. Any one of them
                // marks the battery Working.
                if (SystemAlarm.Contains(SystemWarnningArr[3]) || SystemAlarm.Contains(SystemWarnningArr[1]) || SystemAlarm.Contains(SystemWarnningArr[2]))
                {
                    bat = PartState.Working;
                }
                // Index 4 is the overload alarm, handled with the same over-100 percent test as
                // fault key 7.
                if (SystemAlarm.Contains(SystemWarnningArr[4]))
                {
                    if (L1OuputLoadPercent > 100)
                    {
                        load1 = PartState.Working;
                    }
                    if (L2OutputLoadPercent > 100)
                    {
                        load2 = PartState.Working;
                    }
                }
            }

            // Publishes the results; PvState and PvCur are not changed by this method.
            AcState = ac;
            AcCur = acCur;
            Load1State = load1;
            Load1Cur = load1Cur;
            Load2State = load2;
            Load2Cur = load2Cur;
            BatState = bat;
            BatCur = batCur;
            CoreState = core;
        }
        /// <summary>
        /// Fixed model name, stored with the entity because it has no NotMapped attribute.
        /// </summary>
        public string MachineTypeStr { get; set; } = "Ep3300TLV";
        /// <summary>
        /// These state properties are excluded from the database and are rewritten by each
        /// Animation call. PvState has no initializer, so it starts at the enum's default value.
        /// </summary>
        [NotMapped]
        public CurState PvCur { get; set; } = CurState.Idle;
        [NotMapped]
        public PartState PvState { get; set; }
        [NotMapped]
        public PartState AcState { get; set; } = PartState.Idle;
        [NotMapped]
        public CurState AcCur { get; set; } = CurState.Idle;
        [NotMapped]
        public PartState Load1State { get; set; } = PartState.Idle;
        [NotMapped]
        public CurState Load1Cur { get; set; } = CurState.Idle;
        [NotMapped]
        public PartState Load2State { get; set; } = PartState.Idle;
        [NotMapped]
        public CurState Load2Cur { get; set; } = CurState.Idle;
        [NotMapped]
        public PartState BatState { get; set; } = PartState.Idle;
        [NotMapped]
        public CurState BatCur { get; set; } = CurState.Idle;
        /// <summary>
        /// CoreState starts Normal, unlike the other states, until Animation first runs.
        /// </summary>
        [NotMapped]
        public PartState CoreState { get; set; } = PartState.Normal;


        /// <summary>
        /// Register addresses: the settings first, then a real-time group that is not listed in
        /// address order.
        /// </summary>
        public static readonly int[] AffectedAttrs = new int[]
        {
            //参数
            31000,31001,31002,31003,31004,31005,31006,31007,31009,31014,31015,31020,31021,31022,31023,
            31100,31101,31111,31112,31113,31114,31115,31116,31200,31201,
            //实时数据
            30014,30015,30030,30036,30037,30031,30041,30042,30032
        };
        /// <summary>
        /// Fills the text properties from raw codes through Helper.ModbusValueConvter, using one
        /// lookup table per register.
        /// </summary>
        protected override void Parse()
        {
            WorkStateStr = Helper.ModbusValueConvter(WorkState, WorkStateArr, false);
            BuzzerStateStr = Helper.ModbusValueConvter(BuzzerState, BuzzerStateArr, false);
            // A clear register (ID 0) skips the converter and always yields empty text.
            SystemFault = SystemFaultID==0?string.Empty: Helper.ModbusValueConvter(SystemFaultID, SystemFaultArr, false);
            // The alarm lookup is the only one passed true as its last argument, and it uses an
            // array rather than a keyed table.
            SystemAlarm = SystemAlarmID == 0 ? string.Empty : Helper.ModbusValueConvter(SystemAlarmID, SystemWarnningArr, true);
            GridStateStr = Helper.ModbusValueConvter(GridState, GridStateArr, false);
            // Only a five-digit version gets the prefix form. For example, 12345 becomes
            // "166-00123-45": the prefix, then the first three digits, a dash, and the last two
            // digits. Values below 10000 are shown as the plain number.
            SoftwareVersionStr = SoftwareVersion.ToString().Length == 5 ? "166-00" + SoftwareVersion.ToString().Substring(0, 3) + "-" + SoftwareVersion.ToString().Substring(3, 2) : SoftwareVersion.ToString();
        }

        /// <summary>
        /// Index 0 is 50Hz and index 1 is 60Hz. This table and the other public ones are not read
        /// within this class.
        /// </summary>
        public static readonly string[] GridFrequencyTypeArr = new[]
        {
            "50Hz","60Hz"
        };
        /// <summary>
        /// Eight states indexed from 0; the WorkState tests in Animation (2 and 3) fall on LINE and
        /// STOP.
        /// </summary>
        private static readonly string[] WorkStateArr = new[]
        {
            "SELF_CHECK","BACKUP","LINE","STOP","DEBUG","SOFT_START","POWER_OFF","STANDBY"
        };
        public static readonly string[] BuzzerArr = new[]
        {
            "Normal","Silence"
        };
        /// <summary>
        /// Same texts as BuzzerArr; this private copy is the one Parse uses.
        /// </summary>
        private static readonly string[] BuzzerStateArr = new[]
        {
            "Normal","Silence"
        };
        public static readonly string[] EnableGridChargeArr = new[]
        {
            "Enable","Disable"
        };
        public static readonly string[] EnableBacklightArr = new[]
        {
            "Disable","Enable"
        };
        public static readonly string[] OutputSourcePriorityArr = new[]
        {
            "Grid","Battery"
        };
        public static readonly string[] AcInputVoltageRangeArr = new[]
        {
            "Wide","Narrow"
        };
        /// <summary>
        /// Codes 0–2, the same codes the switch in Animation tests.
        /// </summary>
        private static readonly string[] GridStateArr = new[]
        {
            "No grid","Normal","Abnormal"
        };

        public static readonly string[] PowerSavingModeEnableArr = new[]
        {
            "Disable","Enable"
        };

        /// <summary>
        /// Keyed by fault code, not position, with gaps: 1–7, 11, 28, 51 and 58. Animation reads
        /// keys 3, 4 and 7 directly.
        /// </summary>
        private static readonly Dictionary<int, string> SystemFaultArr=new Dictionary<int, string>()
        {
            {1,"Fan error" },
            {2,"Over temperature" },
            {3,"Battery voltage is too high" },
            {4,"Battery voltage is too Low" },
            {5,"Short" },
            {6,"Inverter output voltage is high" },
            {7,"Over load" },
            {11,"Main relay failed" },
            {28,"Rated load recognition failed" },
            {51,"Over current" },
            {58,"Inverter output voltage is low" },
        };

        /// <summary>
        /// Five named alarms at indexes 0–4, followed by eleven empty strings, sixteen entries in
        /// all.
        /// </summary>
        private static readonly string[] SystemWarnningArr = new[]
        {
            "Inverter over temperature","Battery over temperature","Battery voltage is too high","Battery voltage is too Low","Over load",
            "","","","","","","","","","",""
        };
    }
}
