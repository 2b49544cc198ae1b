using CALMENO.Controls.Mods;
using Domin.Abstract;
using Domin.Mods;
using Infrastructure;
using Infrastructure.Attributes;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace Domin.Entities
{
    /// <summary>
    /// EP series inverter with one output line. The registers follow Ep3300TlvM; those it does
    /// not name (grid, output and load readings 30005-30012, settings 31016-31017, calibration
    /// 31102-31105) follow Ep2000ProM of the same protocol family.
    /// </summary>
    public class Ep3300M : DeviceModelBase
    {
        public Ep3300M()
        {
        }

        /// 机器类型
        [Modbus(30000)]
        [NotMapped]
        public ushort MaChineType { get; set; }
        /// 软件版本
        [Modbus(30001)]
        [NotMapped]
        public ushort SoftwareVersion { get; set; }
        public string SoftwareVersionStr { get; set; }
        /// 工作状态
        [Modbus(30002)]
        [NotMapped]
        public ushort WorkState { get; set; }
        public string WorkStateStr { get; set; }
        /// 电池类型
        [Modbus(30003)]
        [NotMapped]
        public ushort BatClass { get; set; }
        /// 额定功率
        [Modbus(30004)]
        [NotMapped]
        public ushort RatedPower { get; set; }
        /// 市电电压
        [Modbus(30005, 0.1, true)]
        public double GridVoltage { get; set; }
        /// 市电频率
        [Modbus(30006, 0.1, true)]
        public double GridFrequency { get; set; }
        /// 输出电压
        [Modbus(30007, 0.1, true)]
        public double OutputVoltage { get; set; }
        /// 输出频率
        [Modbus(30008, 0.1, true)]
        public double OutputFrequency { get; set; }
        /// 负载电流
        [Modbus(30009, 0.1, true)]
        public double LoadCurrent { get; set; }
        /// 带载功率
        [Modbus(30010, 1d, true)]
        public short LoadPower { get; set; }
        /// 负载百分比
        [Modbus(30012, 1d, true)]
        public short LoadPercent { get; set; }
        /// 电池电压
        [Modbus(30014, 0.1)]
        public double BatteryVoltage { get; set; }
        /// 电池电流
        [Modbus(30015, 0.1, true)]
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
        [Modbus(30019, 1d, true)]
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
        public string SystemFault { get; set; }
        /// 系统告警ID
        [Modbus(30022)]
        [NotMapped]
        public ushort SystemAlarmID { get; set; }
        public string SystemAlarm { get; set; }
        /// 充电标志位
        [Modbus(30024)]
        [NotMapped]
        public ushort GridChargeFlag { get; set; }
        /// 市电状态
        [Modbus(30025)]
        [NotMapped]
        public ushort GridState { get; set; }
        public string GridStateStr { get; set; }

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
        /// 批量电流; an int, as the setting dialog's options are, so its combo box finds the value
        [Modbus(31005)]
        [NotMapped]
        public int BulkCurrent { get; set; }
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
        /// 市电上电选项,设置是否允许市电一上电就给负载供电
        [Modbus(31016)]
        [NotMapped]
        public ushort UtilityPowerOn { get; set; }
        /// 是否允许过载5分钟后重启
        [Modbus(31017)]
        [NotMapped]
        public ushort EnableOverLoadRecover { get; set; }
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
        /// 市电电压校准系数
        [Modbus(31102)]
        [NotMapped]
        public ushort GridVoltageCalibrationCoefficient { get; set; }
        /// 输出电压校准系数
        [Modbus(31103)]
        [NotMapped]
        public ushort OutputVoltageCalibrationCoefficient { get; set; }
        /// 负载电流校准系数
        [Modbus(31104)]
        [NotMapped]
        public ushort LoadCurrentCalibrationCoefficient { get; set; }
        /// 电池放电电流校准系数
        [Modbus(31105)]
        [NotMapped]
        public ushort BatteryDischargeCurrentCalibrationCoefficient { get; set; }
        /// 逆变器设备序列号（高位）
        [Modbus(31200)]
        [NotMapped]
        public ushort InverterSerialNumberHigh { get; set; }
        /// 逆变器设备序列号（低位）
        [Modbus(31201)]
        [NotMapped]
        public ushort InverterSerialNumberLow { get; set; }

        /// <summary>
        /// Register addresses the setting (31000-31023) and calibration (31100-31105) dialogs may
        /// write, with the battery readings the calibration dialog shows.
        /// </summary>
        public static readonly int[] AffectAddress = new int[]
        {
            //参数
            31000,31001,31002,31003,31004,31005,31006,31007,31009,31014,31015,31016,31017,31020,31021,31022,31023,
            31100,31101,31102,31103,31104,31105,31200,31201,
            //实时数据
            30014,30015
        };

        /// <summary>
        /// Works out the diagram states as Ep3300TlvM does, with the one output line as the load.
        /// IN flows (into the inverter) are Discharge, OUT flows (out to a part) are Charge. The
        /// state object is built completely before it is assigned.
        /// </summary>
        protected override void Animation()
        {
            var state = new VarDevicePartsStates();
            // WorkState 2 is LINE: the grid feeds the inverter. The GridState switch below then
            // decides the AC part for every GridState in 0..2.
            if (WorkState == 2)
            {
                state.AcState = PartState.Connected;
                state.AcCur = CurState.Discharge;
            }
            switch (GridState)
            {
                case 0: state.AcState = PartState.Disconnected; break;
                case 1: state.AcState = PartState.Connected; break;
                case 2: state.AcState = PartState.Warning; break;
            }
            if (LoadPower > 0)
            {
                state.LoadState = PartState.Connected;
                state.LoadCur = CurState.Charge;
            }
            state.BattState = PartState.Connected;
            // A flag of 1 is grid charging; every other value draws the battery as discharging.
            state.BattCur = GridChargeFlag == 1 ? CurState.Charge : CurState.Discharge;
            // WorkState 3 is STOP. A fault or an alarm below also marks the core.
            state.CoreState = WorkState == 3 ? PartState.Warning : PartState.Connected;
            if (SystemFaultID != 0)
            {
                state.CoreState = PartState.Warning;
                // Dictionary keys: 3 battery voltage too high, 4 too low, 7 over load.
                if (SystemFault.Contains(SystemFaultArr[3]) || SystemFault.Contains(SystemFaultArr[4]))
                {
                    state.BattState = PartState.Warning;
                }
                if (SystemFault.Contains(SystemFaultArr[7]) && LoadPercent > 100)
                {
                    state.LoadState = PartState.Warning;
                }
            }
            if (SystemAlarmID != 0)
            {
                state.CoreState = PartState.Warning;
                // Array positions: 1 battery over temperature, 2 battery voltage too high, 3 too
                // low, 4 over load.
                if (SystemAlarm.Contains(SystemWarnningArr[3]) || SystemAlarm.Contains(SystemWarnningArr[1]) || SystemAlarm.Contains(SystemWarnningArr[2]))
                {
                    state.BattState = PartState.Warning;
                }
                if (SystemAlarm.Contains(SystemWarnningArr[4]) && LoadPercent > 100)
                {
                    state.LoadState = PartState.Warning;
                }
            }

            DevicesStates = state;
        }

        /// <summary>
        /// Turns the raw codes into display text. Animation matches on SystemFault and SystemAlarm,
        /// so this text has to be current before the diagram is worked out.
        /// </summary>
        protected override void Parse()
        {
            WorkStateStr = Helper.ModbusValueConvter(WorkState, WorkStateArr, false);
            BuzzerStateStr = Helper.ModbusValueConvter(BuzzerState, BuzzerStateArr, false);
            // Code 0 means no fault and gives empty text rather than a table lookup.
            SystemFault = SystemFaultID == 0 ? string.Empty : Helper.ModbusValueConvter(SystemFaultID, SystemFaultArr, false);
            // Alarms are a bit field.
            SystemAlarm = SystemAlarmID == 0 ? string.Empty : Helper.ModbusValueConvter(SystemAlarmID, SystemWarnningArr, true);
            GridStateStr = Helper.ModbusValueConvter(GridState, GridStateArr, false);
            // A five-digit version such as 12345 reads "166-00123-45"; shorter ones as the number.
            SoftwareVersionStr = SoftwareVersion.ToString().Length == 5 ? "166-00" + SoftwareVersion.ToString().Substring(0, 3) + "-" + SoftwareVersion.ToString().Substring(3, 2) : SoftwareVersion.ToString();
        }

        /// <summary>
        /// The tab view binds the device itself; one notification after each poll refreshes all
        /// its bindings.
        /// </summary>
        protected override void DoMore()
        {
            RaisePropertyChanged(string.Empty);
        }

        public override string ToString()
        {
            return DeviceType.Ep3300.ToString();
        }

        public static readonly string[] GridFrequencyTypeArr = new[]
        {
            "50Hz","60Hz"
        };
        private static readonly string[] WorkStateArr = new[]
        {
            "SELF_CHECK","BACKUP","LINE","STOP","DEBUG","SOFT_START","POWER_OFF","STANDBY"
        };
        public static readonly string[] BuzzerArr = new[]
        {
            "Normal","Silence"
        };
        private static readonly string[] BuzzerStateArr = new[]
        {
            "Normal","Silence"
        };
        /// <summary>
        /// Here 0 means Enable, which is the reverse of the backlight and power-saving tables.
        /// </summary>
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
        /// Indexed by GridState: 0 is no grid, 1 is normal, 2 is abnormal, as in Animation.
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
        /// The keys are device fault codes and are not contiguous.
        /// </summary>
        private static readonly Dictionary<int, string> SystemFaultArr = new Dictionary<int, string>()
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
        /// One entry per alarm bit; only the first five carry text.
        /// </summary>
        private static readonly string[] SystemWarnningArr = new[]
        {
            "Inverter over temperature","Battery over temperature","Battery voltage is too high","Battery voltage is too Low","Over load",
            "","","","","","","","","","",""
        };
    }
}
