/*
 * Declares serial-port exchange with devices, where every operation takes a Courier. Scan uses
 * sets of communication parameters, ProbeValidRange returns an updated list of read descriptors,
 * and Read and Write move the data.
 */
using System.Collections.Generic;
using Domin.Abstract;
using Domin.Entities;
using Domin.Mods;

namespace Services.Abstract
{
    /// <summary>
    /// 串口数据通讯服务
    /// </summary>
    public interface IPortCommService
    {
        /// <summary>
        /// 开始扫描
        /// </summary>
        void Scan(Courier c, IEnumerable<CommParams> commParamses);
        
        /// <summary>
        /// 用于设置未知设备的值的范围，避免超出范围内的值导致未写入可感知的错误
        /// </summary>
        List<InfoOfGetData> ProbeValidRange(Courier c,List<InfoOfGetData> info);
        
        /// <summary>
        /// 读数据
        /// </summary>
        void Read(Courier c, IEnumerable<InfoOfGetData> info);
        
        /// <summary>
        /// Write takes no argument other than the Courier.
        /// </summary>
        void Write(Courier c);
    }
}
