/*
 * Describes one contiguous block to read from a device: which device it targets, where the block
 * starts, how many fields it spans, and whether it is read regardless of on/off state.
 */
using Domin.Mods;
using System.Data.Entity;

namespace Domin.Entities
{
    /// <summary>
    /// 点位数据采集实体
    /// </summary>
    public class InfoOfGetData
    {
        /// <summary>
        /// The five-argument constructor never sets this, so it stays 0 until it is assigned
        /// elsewhere.
        /// </summary>
        public long Id { get; set; }
        /// <summary>
        /// 设备类型，
        /// </summary>
        public DeviceType DeviceType { get; set; }
        /// <summary>
        /// 设备站号
        /// <para>当设备类型为可变频设备时，此属性作为 设备所在变频柜（组）ID</para>
        ///  <para>当设备类型为码垛可变频设备时，此属性作为 码垛柜ID</para>
        /// </summary>
        public int DeviceId { get; set; }

        /// <summary>
        /// 起始读取地址
        /// </summary>
        public int StartAddress { get; set; }
        /// <summary>
        /// 连续读取长度
        /// </summary>
        public int FeildLength { get; set; }
        /// <summary>
        /// 是否始终读取 不受开关机影响
        /// </summary>
        public bool AlwaysRead { get; set; }
        /// <summary>
        /// The id argument goes into DeviceId, not Id.
        /// </summary>
        public InfoOfGetData(DeviceType dt,  int id, int start, int feildLength, bool alwaysRead)
        {
            this.DeviceType = dt;
            this.DeviceId = id;
            this.StartAddress = start;
            this.FeildLength = feildLength;
            this.AlwaysRead = alwaysRead;
        }
        /// <summary>
        /// Allows creating an empty instance whose properties are filled in afterwards.
        /// </summary>
        public InfoOfGetData()
        {

        }

        /// <summary>
        /// Writes all six properties as comma-separated name:value pairs, with DeviceType shown by
        /// its enum name.
        /// </summary>
        public override string ToString()
        {
            return $"ID:{Id},DeviceType:{DeviceType},DeviceId:{DeviceId},StartAddress:{StartAddress},FeildLength:{FeildLength},AlwaysRead:{AlwaysRead}";
        }
    }

}
