/*
 * Declares reflection-based helpers for device models. They collect the properties marked for
 * display into a dictionary keyed by int, and compare a display model with a write model, or an
 * original snapshot with new settings, to find changed PropertyInfo entries. Both steps are
 * limited to the given addresses or writable attributes. A final step turns the changed properties
 * into WriteData commands.
 */
using System.Collections.Generic;
using System.Reflection;
using Domin.Abstract;
using Domin.Entities;
using Infrastructure.Concrete;

namespace Services.Abstract
{
    /// <summary>
    /// 属性提取器
    /// </summary>
    public interface IExtractor
    {
        /// <summary>
        /// 将设备中带InterFaceShowAttribute的属性通过字典返回
        /// </summary>
        Dictionary<int, object> StoreWithDictionary(DeviceModelBase device, int[] affectAddr);

        /// <summary>
        /// 获取被修改属性的信息（一般是从只读界面中获取）
        /// </summary>
        List<PropertyInfo> GetValueChangedInfos(DeviceModelBase showBase, DeviceModelBase writeBase, int[] affectAddr);

        /// <summary>
        /// 保存原始数据
        /// </summary>
        T SaveOriginalData<T>(IEnumerable<int> writableAttrs, T original) where T : new();

        /// <summary>
        /// 查找差异
        /// </summary>
        List<PropertyInfo> FindDiffs<T>(T originalData, T settingData, IEnumerable<int> writableAttrs);

        /// <summary>
        /// Builds a WriteData list for deviceId from the given properties, reading their values
        /// from settingData; isSigle is optional and defaults to false.
        /// </summary>
        List<WriteData> GenerateCommands(IEnumerable<PropertyInfo> diffsInfo, DeviceModelBase settingData,
            int deviceId, bool isSigle = false);
    }
}
