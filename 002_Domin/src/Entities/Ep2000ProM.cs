/*
 * Holds one inverter's readings and settings, each numeric property tied to a Modbus register
 * address by its attribute, with every double property carrying 0.1 as the attribute's second
 * argument. Properties without [NotMapped], plus the Fault and Alarm texts, are the ones Entity
 * Framework stores; settings and identity registers stay in memory only. Parse turns the numeric
 * FaultId and AlarmId into display text. Animation reads WorkState, GridVoltage, ChargeFlag,
 * AlarmId and LoadPower to build the part states that are shown. WritableAttrs lists the register
 * addresses of the settings.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using CALMENO.Controls.Mods;
using Domin.Abstract;
using Infrastructure;
using Infrastructure.Attributes;

namespace Domin.Entities
{
    public class Ep2000ProM : DeviceModelBase
    {
#pragma warning disable 1591
        //制造商参数
        [NotMapped]
        [Modbus(30000)]
        public ushort MachineType { get; set; }

        [NotMapped]
        [Modbus(30001)]
        public ushort SoftwareVersion { get; set; }

        /// <summary>
        /// Animation checks this for values 4 and 7 (AC current hidden) and 5 (core shown as
        /// faulty).
        /// </summary>
        [Modbus(30002)]
        public ushort WorkState { get; set; }      //逆变器工作状态
        [NotMapped]
        [Modbus(30003)]
        public ushort BatClass { get; set; }

        [Modbus(30004)]
        public ushort RatedPower { get; set; }    //额定功率

        /// <summary>
        /// Animation treats 50.0 or more as the grid being present.
        /// </summary>
        [Modbus(30005, 0.1, true)]
        public double GridVoltage { get; set; }   //市电电压
        [Modbus(30006, 0.1, true)]
        public double GridFrequency { get; set; }   //市电频率
        [Modbus(30007, 0.1, true)]
        public double OutputVoltage { get; set; }   //输出电压
        [Modbus(30008, 0.1, true)]
        public double OutputFrequency { get; set; } //输出频率
        [Modbus(30009, 0.1, true)]
        public double LoadCurrent { get; set; }   //负载电流
        [Modbus(30010)]
        public ushort LoadPower { get; set; }  //带载功率
        [Modbus(30012)]
        public ushort LoadPercent { get; set; }    //负载百分比
        [Modbus(30013)]
        public ushort LoadState { get; set; }    //带载状态

        [Modbus(30014, 0.1, true)]
        public double BatteryVoltage { get; set; }   //电池电压
        [Modbus(30015, 0.1, true)]
        public double BatteryCurrent { get; set; }   //电池电流
        [Modbus(30017)]
        public ushort BatterySoc { get; set; }    //Batsoc
        [Modbus(30018)]
        public ushort TransformerTemp { get; set; }   //机箱温度

        [Modbus(30019)]
        public ushort AvrState { get; set; }
        [Modbus(30020)]
        public ushort BuzzerState { get; set; } //蜂鸣器状态
        [Modbus(30021)]
        public ushort FaultId { get; set; }   //错误码
        /// <summary>
        /// Drives the battery and load states in Animation, and the Alarm text in Parse.
        /// </summary>
        [Modbus(30022)]
        public ushort AlarmId { get; set; }  //警告码
        [Modbus(30023)]
        public ushort ChargeState { get; set; } //充电器状态
        /// <summary>
        /// Only the value 1 makes Animation show battery current as charging; any other value shows
        /// none.
        /// </summary>
        [Modbus(30024)]
        public ushort ChargeFlag { get; set; } //薄充/涓流充电状态
        [Modbus(30025)]
        public ushort MainSw { get; set; } //主开关状态
        [Modbus(30026)]
        public ushort DelayType { get; set; } //断电关机延时快慢
        /// <summary>
        /// Fault and Alarm have no register and are filled only by Parse, from FaultId and AlarmId.
        /// </summary>
        public string Fault { get; set; }
        public string Alarm { get; set; }

        [NotMapped]
        [Modbus(31000)]
        public ushort GridFrequencyType { get; set; }

        [NotMapped]
        [Modbus(31001)]
        public ushort GridVoltageType { get; set; }

        [NotMapped]
        [Modbus(31002, 0.1, true)]
        public double ShutdownVoltage { get; set; }      //电池欠压阙值

        [NotMapped]
        [Modbus(31003, 0.1, true)]
        public double AbsorptionChargeVoltage { get; set; }     //均充电压阙值

        [NotMapped]
        [Modbus(31004, 0.1, true)]
        public double FloatChargeVoltage { get; set; }     //浮充电压阙值

        [NotMapped]
        [Modbus(31005)]
        public ushort BulkCurrent { get; set; }        //充电电流

        [NotMapped]
        [Modbus(31006)]
        public ushort Buzzer { get; set; }            //蜂鸣年器开关

        [NotMapped]
        [Modbus(31007)]
        public ushort EnableGridCharge { get; set; }       //市电充电是否使能
        [NotMapped]
        [Modbus(31009)]
        public ushort EnableBacklight { get; set; }          //背光灯开关状态

        [NotMapped]
        [Modbus(31016)]
        public ushort UtilityPowerOn { get; set; }       //市电上电选项,设置是否允许市电一上电就给负载供电

        [NotMapped]
        [Modbus(31017)]
        public ushort EnableOverLoadRecover { get; set; }       //是否允许过载5分钟后重启

        /// <summary>
        /// Has 16 entries: index 0 and indexes 5 to 15 are empty, so only indexes 1 to 4 yield
        /// text.
        /// </summary>
        private readonly string[] _alarms = {
            "", "Battery voltage is too Low",//电池欠电压
            "Over load",  //过载
            "Battery voltage is too high",//电池过电压
            "parameter error",//参数错误
            "","","","","","",
            "","","","",""
        };

        /// <summary>
        /// Codes missing from this table, such as 1 or 8, get the "Unknown FaultId" text in Parse;
        /// code 0 maps to an empty string.
        /// </summary>
        private readonly Dictionary<int, string> _faults = new Dictionary<int, string>
        {
            { 0 ,""},
            { 2, "Inverter over temperature" },  //温度过高
            { 3, "Battery voltage is too high" }, //电池电压过高
            { 4, "Battery voltage is too low" }, //电池电压过低
            { 5, "Output short circuited" },  //输出短路
            { 6, "Inverter output voltage is high" }, //输出电压过高
            { 7, "over load" },    //过载
            { 11, "Main relay failed" },   //主继电器故障
            { 41, "Inverter grid voltage is low" },    //I网电压过低
            { 42, "Inverter grid voltage is high" },    //I网电压过高
            { 43, "Inverter grid under frequency" },      //I网频率过低
            { 44, "Inverter grid over frequency" },   //I网频率过高
            { 45, "AVR failed" },   //AVR故障
            { 51, "Inverter over current protection error" }, //相线过流保护
            { 58, "Inverter output voltage is too low" }  //输出电压过低
        };
#pragma warning restore 1591

        public Ep2000ProM()
        {

        }

        /// <summary>
        /// Lists 17 addresses, all within 31000 to 31105, each matching a settings property in this
        /// class.
        /// </summary>
        public static readonly int[] WritableAttrs =
        {
            31000, 31001, 31002, 31003, 31004, 31005, 31006, 31007, 31017,31009,31016,31100, 31101,31102,31103,31104,31105
        };

        [Modbus(31100)]
        [NotMapped]
        public ushort BatteryVoltageCC { get; set; }

        [Modbus(31101)]
        [NotMapped]
        public ushort BatteryChargeCurrentCC { get; set; }

        [Modbus(31102)]
        [NotMapped]
        public ushort GridVoltageCC { get; set; }

        [Modbus(31103)]
        [NotMapped]
        public ushort OutputVoltageCC { get; set; }

        [Modbus(31104)]
        [NotMapped]
        public ushort LoadCurrentCC { get; set; }

        [Modbus(31105)]
        [NotMapped]
        public ushort BatteryDischargeCurrentCC { get; set; }

        /// <summary>
        ///     动画显示逻辑
        /// </summary>
        protected override void Animation()
        {
            // Starts from a fresh state object each call, so any field not set below keeps that
            // object's default.
            var state = new VarDevicePartsStates();
            state.PvState = PartState.Hide;//默认不显示PV
            // For work states other than 4 and 7, AcCur is left at its default.
            if (WorkState == 4 || WorkState == 7)
                state.AcCur = CurState.No;
            // Example: 49.9 gives Off and 50.0 gives Normal.
            state.AcState = GridVoltage >= 50.0 ? PartState.Normal : PartState.Off;
            state.BattCur = ChargeFlag == 1 ? CurState.Charge : CurState.No;
            // Any nonzero alarm code marks the battery abnormal, whatever the alarm is.
            state.BattState = AlarmId != 0 ? PartState.Abnormal : PartState.Normal;
            if (WorkState == 5) //fault
                state.CoreState = PartState.Abnormal;
            if(AlarmId != 0)
                state.LoadState =PartState.Abnormal;
            // This branch runs last and keeps the Abnormal set just above for a nonzero AlarmId.
            if (LoadPower > 0)
            {
                state.LoadState = AlarmId != 0 ? PartState.Abnormal : PartState.Normal;
                // Current is shown flowing to the load whenever any power is drawn; with zero
                // power LoadCur is left at its default.
                state.LoadCur = CurState.Charge;
            }
            else
            {
                // Example: LoadPower 0 with AlarmId 0 gives Off, while LoadPower 0 with AlarmId 2
                // gives Abnormal.
                state.LoadState = AlarmId != 0 ? PartState.Abnormal : PartState.Off;
            }

            // Replaces the whole state in one assignment rather than changing the previous object.
            DevicesStates = state;
        }

        /// <summary>
        ///   解释数据
        /// </summary>
        protected override void Parse()
        {
            // The ushort code widens to the int key. Example: FaultId 7 gives "over load", while
            // FaultId 1 gives "Unknown FaultId 1".
            Fault = _faults.ContainsKey(FaultId)
                ? _faults[FaultId]
                : string.Format("Unknown FaultId {0}", FaultId);
            // Passes the raw alarm code, the 16-entry text table and true to the shared helper,
            // which returns the Alarm text.
            Alarm = Helper.ModbusValueConvter<string[]>(AlarmId, _alarms, true);
        }
    }
}
