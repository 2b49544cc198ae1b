/*
 * Reads and compares device models by reflection. Each property's ModbusAttribute address decides
 * whether a set of affected register addresses touches it. StoreWithDictionary takes the touched
 * values keyed by address, and SaveOriginalData copies them into a new instance.
 * GetValueChangedInfos and FindDiffs return the properties whose values differ between two models.
 * A snapshot from SaveOriginalData can be compared with edited data by FindDiffs, and the result
 * passed to GenerateCommands, which builds one WriteData per property it can parse.
 */
using System.Reflection;
using Domin.Abstract;
using Infrastructure.Abstract;
using Infrastructure.Attributes;
using Infrastructure.Concrete;
using Services.Abstract;

namespace Services.Concrete;

/// <summary>
///     提取器
/// </summary>
public class Extractor : IExtractor
{
    private readonly IModbusDataHandler _handler;

    /// <summary>
    ///     提取器
    /// </summary>
    /// <param name="handler"></param>
    public Extractor(IModbusDataHandler handler)
    {
        _handler = handler;
    }

    /// <summary>
    ///     根据受影响的地址,生成一份存储字典
    /// </summary>
    /// <param name="device"></param>
    /// <param name="affectAddr"></param>
    /// <returns></returns>
    public Dictionary<int, object> StoreWithDictionary(DeviceModelBase device, int[] affectAddr)
    {
        //2.根据受影响的地址筛选受影响的属性,存到一个字典中
        Dictionary<int, object> storeDic = new();
        // Properties come from the runtime type, so a derived model contributes its own
        // properties, not only those declared on DeviceModelBase.
        PropertyInfo[] pros = device.GetType().GetProperties();
        PropertyInfo p;
        for (int i = 0; i < pros.Count(); i++)
        {
            p = pros[i];
            object[] attrs = p.GetCustomAttributes(typeof(ModbusAttribute), false);
            //持mudbus的属性必然受影响
            if (attrs.Any())
            {
                // Every ModbusAttribute on a property is checked, so one property can be stored
                // under several addresses, and a later property sharing an address overwrites the
                // earlier entry.
                foreach (object attr in attrs)
                {
                    var attrEx = attr as ModbusAttribute;
                    // Example: affectAddr {10, 11} and a property at address 10 gives storeDic[10]
                    // = its value, which may be null; an empty affectAddr yields an empty
                    // dictionary.
                    if (affectAddr.Contains(attrEx!.Address))
                    {
                        //存储受影响的属性值
                        storeDic[attrEx.Address] = p.GetValue(device);
                    }
                }
            }
        }

        return storeDic;
    }

    /// <summary>
    ///     随意的输入参数,找到差异的属性并返回
    /// </summary>
    /// <param name="showBase">展示用的基础模型</param>
    /// <param name="writeBase">写入的基础模型</param>
    /// <param name="affectAddr"></param>
    /// <returns></returns>
    public List<PropertyInfo> GetValueChangedInfos(DeviceModelBase showBase, DeviceModelBase writeBase,
        int[] affectAddr)
    {
        List<PropertyInfo> changedInfos = new();

        //3.遍历修改后的属性序列,筛选受影响的属性,如果属性值与存储属性的值不同,则添加到待写属性中
        var diffInfos = writeBase.GetType().GetProperties().Where(p =>
        {
            // Only the first ModbusAttribute counts here, and properties whose new value is null
            // are dropped up front, so clearing a value is never reported.
            ModbusAttribute? attr =
                p.GetCustomAttributes(typeof(ModbusAttribute), false).FirstOrDefault() as ModbusAttribute;
            return attr != null && affectAddr.Contains(attr.Address) && p.GetValue(writeBase) != null;
        }).ToList();

        foreach (var info in diffInfos)
        {
            // The counterpart is matched by name, so the two models may be different classes; a
            // property missing from showBase is skipped.
            PropertyInfo? p = showBase.GetType().GetProperties().FirstOrDefault(p => p.Name == info.Name);

            if (p != null)
            {
                object? oriValue = p.GetValue(showBase);
                object? diffValue = info.GetValue(writeBase);
                // A null value in showBase differs from any set value. Boxed values compare by type
                // as well as value, so a short 5 does not equal an int 5.
                if (!Equals(oriValue, diffValue))
                {
                    changedInfos.Add(info);
                }
            }
        }

        return changedInfos;
    }

    /// <summary>
    ///     将原始数据保存到另一份
    /// </summary>
    /// <param name="writableAttrs"></param>
    /// <param name="original"></param>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public T SaveOriginalData<T>(IEnumerable<int> writableAttrs, T original) where T : new()
    {
        // Uses the static type T, so properties only on a subclass of the argument are not copied;
        // everything not copied keeps what T's parameterless constructor gives it.
        var typeT = typeof(T);

        T origializedData = new();

        // Materialised once because Contains runs for every property and a lazy sequence would be
        // re-enumerated each time.
        int[] ints = writableAttrs as int[] ?? writableAttrs.ToArray();

        foreach (var p in typeT.GetProperties())
        {
            var attr = p.GetCustomAttributes(typeof(ModbusAttribute), false).FirstOrDefault() as
                ModbusAttribute;

            if (attr != null && ints.Contains(attr.Address))
            {
                var oriValue = p.GetValue(original);
                p.SetValue(origializedData, oriValue);
            }
        }

        return origializedData;
    }

    /// <summary>
    ///     找到OriginalData中受影响的属性与原始数据不同的属性
    /// </summary>
    /// <param name="originalData">用户点击读取或确定时获取的原始数据</param>
    /// <param name="settingData">用户当期的数据状态(已修改)</param>
    /// <param name="writableAttrs">受影响的属性</param>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public List<PropertyInfo> FindDiffs<T>(T originalData, T settingData, IEnumerable<int> writableAttrs)
    {
        var typeT = typeof(T);
        int[] ints = writableAttrs as int[] ?? writableAttrs.ToArray();

        List<PropertyInfo> diffsInfo = new();

        foreach (var p in typeT.GetProperties())
        {
            var attr = p.GetCustomAttributes(typeof(ModbusAttribute), false).FirstOrDefault() as
                ModbusAttribute;

            //找到受影响的属性:用户在收影响页面中修改的属性
            if (attr != null && ints.Contains(attr.Address))
            {
                //获取该属性在原始数据与当前数据中的值
                var oriValue = p.GetValue(originalData);
                // Two nulls count as equal, so a property unset in both objects is not returned.
                var curValue = p.GetValue(settingData);

                //值不相等,则视为该属性有写入的必要
                if (!Equals(oriValue, curValue))
                {
                    diffsInfo.Add(p);
                }
            }
        }

        return diffsInfo;
    }

    /// <summary>
    ///     生成待写的命令
    /// </summary>
    /// <param name="diffsInfo">部分属性是不需要写的</param>
    /// <param name="settingData">用户当前修改的数据</param>
    /// <param name="deviceId"></param>
    /// <param name="isSigle">是否是单写</param>
    /// <returns></returns>
    public List<WriteData> GenerateCommands(IEnumerable<PropertyInfo> diffsInfo, DeviceModelBase settingData,
        int deviceId, bool isSigle = false)
    {
        //有必要写的数据集合
        List<WriteData> writeDatas = new();
        foreach (var info in diffsInfo)
        {
            var attr = info.GetCustomAttributes(typeof(ModbusAttribute), false).FirstOrDefault() as
                ModbusAttribute;
            if (attr != null)
            {
                // A null value or text that double.TryParse, using the current culture, cannot
                // read produces no command.
                var value = info.GetValue(settingData)?.ToString();
                // Dividing by the coefficient undoes the display scaling and rounding absorbs
                // float error: 1.02 with coefficient 0.01 gives 101.999…, rounded to 102.
                // Math.Round rounds halves to even, so 2.5 becomes 2.
                if (double.TryParse(value, out double v))
                {
                    //将前端的值(转换后的模式)转换为设备可读取的模式:102 => 1.02 => 1.02/0.01
                    int writeValue = (int)Math.Round(v / attr.Coefficient);
                    if (!isSigle)
                    {
                        // In an unchecked context a negative value wraps to its 16-bit
                        // two's-complement form: -5 becomes 65531.
                        ushort[] values = { (ushort)writeValue };
                        // The multi-write form carries the value in a one-element array with 0 as
                        // the third argument; the single-write form below puts the value there and
                        // passes no array.
                        WriteData data = new((byte)deviceId, (ushort)attr.Address, 0x0, values);
                        writeDatas.Add(data);
                    }
                    else
                    {
                        WriteData data = new((byte)deviceId, (ushort)attr.Address, (ushort)writeValue, null);
                        writeDatas.Add(data);
                    }
                }
            }
        }

        return writeDatas;
    }
}
