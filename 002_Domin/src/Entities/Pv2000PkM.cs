/*
 * Models one PV2000PK inverter reading over Modbus: each register-backed property carries its
 * address, and the doubles carry a 0.1 factor. Properties without NotMapped become database
 * columns, so only part of a reading is stored; the settings and calibration registers never are.
 * Parse turns raw codes into display text using the lookup tables here. Animation turns the same
 * readings into line styles and current-flow directions for the PV, grid, load, battery and core
 * parts of a diagram. The static arrays at the end label the codes of the settings registers, and
 * AffectedAttrs lists a chosen subset of addresses.
 */
using CALMENO.Controls.Mods;
using Domin.Abstract;
using Infrastructure;
using Infrastructure.Attributes;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace Domin.Entities
{
    public class Pv2000PkM : DeviceModelBase
    {
        /// <summary>
        /// Fault texts are keyed by code, so codes such as 8 to 10 have no entry. Parse skips the
        /// lookup when SystemFaultID is 0, so no entry for 0 is needed.
        /// </summary>
        private readonly Dictionary<int, string> _systemFaultDic = new Dictionary<int, string>()
        {
            { 2,"Inverter over temperature."},
            { 3,"Battery voltage is too high."},
            { 4,"Battery voltage is too low."},
            { 5,"Output short circuited."},
            { 6,"Inverter output voltage is high."},
            { 7,"Over load."},
            { 11,"Main relay failed."},
            { 33,"Solar charger driver fault."},
            { 41,"Input voltage is too low."},
            { 42,"Input voltage is too high."},
            { 43,"Input frequency is too low."},
            { 44,"Input frequency is too high."},
            { 45,"AVR fault."},
            { 51,"Over current"},
            { 58,"Inverter output voltage is low."},
            { 73,"Solar charger stops due to high PV voltage."},
            { 75,"Solar charger over temperature."},
            { 78,"PV reverse polarity."},
        };
        /// <summary>
        /// Nine alarm texts whose trailing numbers are the alarm codes they belong to (2 to 7, 15,
        /// 16, 24), so array position does not equal the code. Parse calls the converter with an
        /// extra true argument for this table.
        /// </summary>
        private readonly string[] _systemAlarmIDArr = new string[]
        {
            "Battery voltage is too Low.",//2
            "Over load.",//3
            "Grid voltage is lower than normal.",//4
            "Grid voltage is high than nromal.",//5
            "Grid frequency is lower than normal.",//6
            "Grid frequency is higher than normal.",//7
            "PV over temperature.",//15
            "Battery voltage is too High.",//16
            "Parameter error"//24
        };

        /// <summary>
        /// Position 0 is cc, 1 is cv and 2 is fv; Parse looks these up from ChargeStage.
        /// </summary>
        private readonly string[] _chargeStageArr = new string[]
        {
            "cc",
            "cv",
            "fv"
        };

        public Pv2000PkM()
        {
            // The model name is fixed here rather than built from MachineType, which is read at
            // 30000 but not stored.
            MachineTypeStr = "PV2000PK";
        }

        #region Properties
        [Modbus(30000)]
        [NotMapped]
        public short MachineType { get; set; }

        [Modbus(30001)]
        public short SoftwareVersion { get; set; }

        /// <summary>
        /// 工作状态,1=Init---2=Selfcheck---3=Bakup?---4=Line?---5=falut,--6=PowerOff,--7=Charger,--8=SoftCharger.
        /// </summary>
        [Modbus(30002)]
        public short WorkState { get; set; }

        [Modbus(30003)]
        public short BatClass { get; set; }

        [Modbus(30004)]
        public short RatedPower { get; set; }

        /// <summary>
        /// Doubles with the 0.1 factor hold tenths of the register count: a raw grid voltage of
        /// 2305 reads as 230.5, and this scaled value is what Animation compares with 50.
        /// </summary>
        [Modbus(30005, 0.1)]
        public double GridVoltage { get; set; }

        [Modbus(30006, 0.1)]
        public double GridFrequency { get; set; }

        [Modbus(30007, 0.1)]
        public double OutputVoltage { get; set; }

        [Modbus(30008, 0.1)]
        public double OutputFrequency { get; set; }

        [Modbus(30009, 0.1)]
        public double LoadCurrent { get; set; }

        [Modbus(30010)]
        public short LoadPower { get; set; }

        [Modbus(30011)]
        public short LoadVA { get; set; }

        [Modbus(30012)]
        public short LoadPercent { get; set; }

        [Modbus(30014, 0.1)]
        public double BatteryVoltage { get; set; }

        [Modbus(30015, 0.1)]
        public double BatteryCurrent { get; set; }

        [Modbus(30017)]
        public short BatterySOC { get; set; }

        [Modbus(30018)]
        public short InverterTransformerTEMP { get; set; }

        /// <summary>
        /// AVRState itself is not stored, but AVRStateStr, which Parse builds from it, is a mapped
        /// column. SystemFaultID and SystemAlarmID pair with SystemFault and SystemAlarm in the
        /// same way.
        /// </summary>
        [Modbus(30019)]
        [NotMapped]
        public short AVRState { get; set; }

        [Modbus(30021)]
        [NotMapped]
        public short SystemFaultID { get; set; }

        [Modbus(30022)]
        [NotMapped]
        public short SystemAlarmID { get; set; }

        [Modbus(30023)]
        [NotMapped]
        public short ChargeStage { get; set; }

        [Modbus(30024)]
        [NotMapped]
        public short GridChargeFlag { get; set; }

        [Modbus(30025)]
        [NotMapped]
        public short MainSW { get; set; }

        [Modbus(30026)]
        [NotMapped]
        public short DelayType { get; set; }

        /// <summary>
        /// PVFlag and PVChgFlag only affect Animation, and each counts only when it equals 1:
        /// PVFlag makes the PV part solid, and PVChgFlag adds its forward arrow.
        /// </summary>
        [Modbus(30030)]
        [NotMapped]
        public short PVStart { get; set; }

        [Modbus(30031)]
        [NotMapped]
        public short PVFlag { get; set; }

        [Modbus(30032)]
        [NotMapped]
        public short PVChgFlag { get; set; }

        /// <summary>
        /// The PV temperature, voltage, current and power readings are stored, while the PV status
        /// flags just above are not.
        /// </summary>
        [Modbus(30033)]
        public short PvTemp { get; set; }

        [Modbus(30034, 0.1)]
        public double PvV { get; set; }

        [Modbus(30035, 0.1)]
        public double PvI { get; set; }

        [Modbus(30036)]
        public short PVPower { get; set; }

        /// <summary>
        /// Only Animation reads these two. OutSource 3 and 4 change the grid arrow and the load
        /// drawing, and ChgSource 1 to 3 turns on the battery arrow while charging.
        /// </summary>
        [Modbus(30040)]
        [NotMapped]
        public short ChgSource { get; set; }

        [Modbus(30041)]
        [NotMapped]
        public short OutSource { get; set; }

        #region settings
        /// <summary>
        /// Settings registers from 31000 are never stored. The labels for their codes are in the
        /// static arrays at the end of the class.
        /// </summary>
        [Modbus(31000)]
        [NotMapped]
        public short GridFrequencyType { get; set; }

        [Modbus(31001)]
        [NotMapped]
        public short GridVoltageType { get; set; }

        [Modbus(31002, 0.1)]
        [NotMapped]
        public double ShutdownVoltage { get; set; }

        [Modbus(31003, 0.1)]
        [NotMapped]
        public double AbsorptionChargeVoltage { get; set; }

        [Modbus(31004, 0.1)]
        [NotMapped]
        public double FloatChargeVoltage { get; set; }

        [Modbus(31005)]
        [NotMapped]
        public short BulkCurrent { get; set; }

        [Modbus(31006)]
        [NotMapped]
        public short Buzzer { get; set; }

        [Modbus(31009)]
        [NotMapped]
        public short Enablebacklight { get; set; }

        [Modbus(31011)]
        [NotMapped]
        public short GridChargeCurrent { get; set; }

        [Modbus(31012)]
        [NotMapped]
        public short OutPriority { get; set; }

        [Modbus(31013)]
        [NotMapped]
        public short ChgPriority { get; set; }

        [Modbus(31014, 0.1)]
        [NotMapped]
        public double Point2Inv { get; set; }

        [Modbus(31015, 0.1)]
        [NotMapped]
        public double Point2Grid { get; set; }

        [Modbus(31017)]
        [NotMapped]
        public short EnableOverloadRecover { get; set; }

        #endregion

        #region 传感器校准
        /// <summary>
        /// The calibration coefficients are unsigned, so register values above 32767 stay positive
        /// instead of wrapping to negative shorts.
        /// </summary>
        [Modbus(31100)]
        [NotMapped]
        public ushort BatteryVoltageCoef { get; set; }

        [Modbus(31101)]
        [NotMapped]
        public ushort BatteryChargeCurrentCoef { get; set; }

        [Modbus(31102)]
        [NotMapped]
        public ushort GridVoltageCoef { get; set; }

        [Modbus(31103)]
        [NotMapped]
        public ushort OutputVoltageCoef { get; set; }

        [Modbus(31104)]
        [NotMapped]
        public ushort LoadCurrentCoef { get; set; }

        [Modbus(31105)]
        [NotMapped]
        public ushort BatteryDischargeCurrentCoef { get; set; }

        [Modbus(31106)]
        [NotMapped]
        public ushort PVVoltageCoef { get; set; }

        [Modbus(31107)]
        [NotMapped]
        public ushort PVCurrentCoef { get; set; }
        #endregion

        [NotMapped]
        public string MachineTypeStr { get; set; }

        [NotMapped]
        public string SoftwareVersionStr { get; set; }

        /// <summary>
        /// This text column is filled only by Parse, so it stays null until Parse has run.
        /// </summary>
        public string WorkStateStr { get; set; }

        public string AVRStateStr { get; set; }

        public string SystemFault { get; set; }

        public string SystemAlarm { get; set; }

        [NotMapped]
        public string ChargeStageStr { get; set; }
        #region 动画

        /// <summary>
        /// Diagram state written only by Animation and never stored.
        /// </summary>
        [NotMapped]
        public PartState PvState { get; set; }

        [NotMapped]
        public CurState PvCur { get; set; }

        [NotMapped]
        public PartState AcState { get; set; }

        [NotMapped]
        public CurState AcCur { get; set; }

        [NotMapped]
        public PartState LoadState { get; set; }

        [NotMapped]
        public CurState LoadCur { get; set; }

        [NotMapped]
        public PartState BatState { get; set; }

        [NotMapped]
        public CurState BatCur { get; set; }

        [NotMapped]
        public PartState CoreState { get; set; }

        #endregion

        #endregion

        /// <summary>
        /// Each call starts with every part dotted and no current, except a solid core. It writes
        /// all nine diagram properties at the end, so nothing from a previous reading carries over.
        /// </summary>
        protected override void Animation()
        {
            PartState pvState = PartState.Dotted;
            PartState acState = PartState.Dotted;
            PartState loadState = PartState.Dotted;
            PartState batState = PartState.Dotted;
            PartState coreState = PartState.Solid;

            CurState pvCur = CurState.None;
            CurState acCur = CurState.None;
            CurState loadCur = CurState.None;
            CurState batCur = CurState.None;

            /*
             * PV
             */
            if (PVChgFlag == 1)
                pvCur = CurState.Forward;

            if (PVFlag == 1)
                pvState = PartState.Solid;
            /*
             * 交流
             */
            acState = GridVoltage > 50 ? PartState.Solid : PartState.Dotted;

            // The grid part is solid once the scaled grid voltage exceeds 50: 230.0 is solid,
            // while 0 or 48.5 stays dotted. The grid arrow points forward only when OutSource is
            // 3.
            if (OutSource == 3)
                acCur = CurState.Forward;

            /*
             * 负载
             */

            if (OutSource == 4)
                loadState = PartState.Dotted;
            else
            {
                // Any OutSource other than 4 shows the load solid with normal flow; OutSource 4
                // leaves it dotted with no current.
                loadState = PartState.Solid;
                loadCur = CurState.Normal;
            }

            // The battery is always drawn solid, and only its arrow depends on state. In LINE (4)
            // or CHARGER (7), as positioned in WorkStateArr, a ChgSource of 1, 2 or 3 shows normal
            // flow and any other value shows none.
            batState = PartState.Solid;
            if (WorkState == 4 || WorkState == 7)
            {
                switch (ChgSource)
                {
                    case 1:
                    case 2:
                    case 3:
                        batCur = CurState.Normal;
                        break;
                    default:
                        batCur = CurState.None;
                        break;
                }
            }
            /*
             * 电池
             */
            else if (WorkState == 3)
            {
                // In BACKUP (3), the sign of BatteryCurrent picks the direction: 12.5 gives
                // Normal, -8.0 gives Forward and exactly 0 gives None. Every other work state
                // shows no battery current.
                if (BatteryCurrent > 0)
                    batCur = CurState.Normal;
                else if (BatteryCurrent < 0)
                    batCur = CurState.Forward;
                else
                    batCur = CurState.None;
            }
            else
                batCur = CurState.None;
            PvState = pvState;
            PvCur = pvCur;
            AcState = acState;
            AcCur = acCur;
            LoadState = loadState;
            LoadCur = loadCur;
            BatState = batState;
            BatCur = batCur;
            CoreState = coreState;
        }

        protected override void Parse()
        {
            // Parse only reads the raw register properties, so it gives meaningful text only after
            // they are loaded. WorkStateArr starts with an empty entry so that its positions match
            // the codes in its summary: 4 is LINE and 7 is CHARGER.
            WorkStateStr = Helper.ModbusValueConvter(WorkState, WorkStateArr);

            var tempSoftwareVersion = SoftwareVersion.ToString();
            // A version number with more than three digits gets a dash after the third digit: 1025
            // becomes 102-5 and 20013 becomes 200-13, while 102 stays 102.
            SoftwareVersionStr = tempSoftwareVersion.Length > 3 ? tempSoftwareVersion.Insert(3, "-") : tempSoftwareVersion;

            AVRStateStr = Helper.ModbusValueConvter(AVRState, AVRStateArr);

            // A fault or alarm code of zero yields an empty string without calling the converter.
            SystemFault = SystemFaultID == 0 ? string.Empty : Helper.ModbusValueConvter(SystemFaultID, _systemFaultDic);

            SystemAlarm = SystemAlarmID == 0 ? string.Empty : Helper.ModbusValueConvter(SystemAlarmID, _systemAlarmIDArr, true);

            ChargeStageStr = Helper.ModbusValueConvter(ChargeStage, _chargeStageArr);
        }


        /// <summary>
        /// 工作状态:1=Init--2=Selfcheck--3=Bakup--4=Line--5=falut,--6=PowerOff--7=Charger--8=SoftCharger.
        /// </summary>
        private static readonly string[] WorkStateArr = new string[]
        {
            "",
            "INIT",
            "SELF_CHECK",
            "BACKUP",
            "LINE",
            "STOP=5",
            "POWER_OFF",
            "CHARGER",
            "SOFT_START"
        };

        /// <summary>
        /// Four AVR labels at positions 0 to 3, from BYPASS to EBOOST.
        /// </summary>
        private static readonly string[] AVRStateArr = new string[]
        {
            "BYPASS",
            "STEPDWON",
            "BOOST",
            "EBOOST"
        };

        /// <summary>
        /// The list covers battery voltage and current, grid and output voltage, load current, PV
        /// voltage and current, and every settings and calibration address in this class. Grid and
        /// output frequency and the other live readings are not in it.
        /// </summary>
        public static readonly int[] AffectedAttrs = new int[]
        {
            30014, // 总电压
            30015, // 总电流
            30005, 30007, 30009, // 电网电压，输出电压，总负载电流
            30034, 30035, // PV电压，PV输入电流
            31000,
            31001,
            31002,
            31003,
            31004,
            31005,
            31006,
            31009,
            31011,
            31012,
            31013,
            31014,
            31015,
            31017,
            31100,
            31101,
            31102,
            31103,
            31104,
            31105,
            31106,
            31107
        };

        /// <summary>
        /// 0=50Hz,1=60Hz.
        /// </summary>
        public static readonly string[] GridFrequencyTypeArr = new string[]
        {
            "50Hz",
            "60Hz"
        };

        /// <summary>
        /// 0=220V,1=230V.
        /// </summary>
        public static readonly int[] GridVoltageTypeArr = new int[]
        {
            220,230
        };
        /// <summary>
        /// 0=Normal,1=Silence.
        /// </summary>
        public static readonly string[] BuzzerArr = new string[]
        {
            "Normal",
            "Silence"
        };
        /// <summary>
        /// 0=Disable,1=Enable.
        /// </summary>
        public static readonly string[] EnableBacklightArr = new string[]
        {
            "Disable",
            "Enable"
        };

        /// <summary>
        /// 0=PV,1=UTILTY,2=SBU.
        /// </summary>
        public static readonly string[] OutputPriorityArr = new string[]
        {
            "Solar first",
            "Grid first",
            "SBU"
        };

        /// <summary>
        /// 0=P->G->B,1=P->B,2=G->B,3=G&P->B.
        /// </summary>
        public static readonly string[] ChgPriorityArr = new string[]
        {
            "Solar first",
            "Only solar",
            "Grid first",
            "Union charge"
        };
    }
}
