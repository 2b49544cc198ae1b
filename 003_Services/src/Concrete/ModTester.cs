/*
 * Checks a model type by reflection and collects each broken rule as a message line. It looks for
 * Modbus addresses shared by properties, property types that do not fit a register's sign and
 * coefficient, and ColumnAttribute orders that repeat or leave gaps. One pass gathers the first
 * attribute of each kind per property into dictionaries, which the checks then read. It returns
 * true with an empty result when no message was written, otherwise false with the messages
 * separated by newlines.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Reflection;
using System.Text;
using Infrastructure.Attributes;
using Services.Abstract;

namespace Services.Concrete;

/// <summary>
///     Mod检验类
/// </summary>
public class ModTester : IModsTest
{
    /// <summary>
    ///     通过反射测试通用模型
    /// </summary>
    /// <param name="t"></param>
    /// <param name="result"></param>
    public bool ModCommonTest(Type t, out string result)
    {
        // Tolerance for treating a double coefficient as a whole number or as exactly 1.
        var precision = 1e-10;
        StringBuilder sbResult = new();
        // 创建一个字典来存储属性和ModbusAttribute的配对
        Dictionary<PropertyInfo, ModbusAttribute> pairsDic = new();
        Dictionary<PropertyInfo, System.ComponentModel.DataAnnotations.DisplayAttribute> pairsDicDis = new();
        Dictionary<PropertyInfo, ColumnAttribute> pairsDicCol = new();
        // 遍历每个属性
        foreach (var property in t.GetProperties())
        {
            // 获取属性上的所有ModbusAttribute
            var attrMod = property.GetCustomAttributes(typeof(ModbusAttribute), false).FirstOrDefault();
            if (attrMod != null)
            {
                // 将属性和ModbusAttribute添加到字典中
                pairsDic[property] = (ModbusAttribute)attrMod;
            }

            var attr = property.GetCustomAttributes(typeof(System.ComponentModel.DataAnnotations.DisplayAttribute),
                false).FirstOrDefault();
            if (attr != null)
            {
                // 将属性和DisplayAttribute添加到字典中
                pairsDicDis[property] = (System.ComponentModel.DataAnnotations.DisplayAttribute)attr;
            }

            var attrCol = property.GetCustomAttributes(typeof(ColumnAttribute), false).FirstOrDefault();
            if (attrCol != null)
            {
                // 将属性和ColumnAttribute添加到字典中
                pairsDicCol[property] = (ColumnAttribute)attrCol;
            }
        }

        // 检测是否所有地址是否被重复使用
        List<int> duplicateAddress = pairsDic.Select(p => p.Value)
            .Select(p => p.Address)
            .GroupBy(p => p)
            .Where(p => p.Count() > 1)
            .Select(p => p.Key)
            .ToList();

        // Each repeated address is reported once, however many properties share it: three
        // properties at address 5 give one line.
        if (duplicateAddress.Any())
        {
            foreach (int address in duplicateAddress)
            {
                sbResult.Append($"地址{address}有重复").Append(Environment.NewLine);
            }
        }

        // 遍历每个属性
        foreach (var kvp in pairsDic)
        {
            PropertyInfo property = kvp.Key;
            ModbusAttribute attribute = kvp.Value;

            // 用于读写的最终数值的结果必须是整数
            Type originalType = property.PropertyType;
            // The property holds the register value times the coefficient, as GenerateCommands
            // divides it back out. Coefficient 1 requires Int16 or UInt16. Another whole
            // coefficient such as 10 requires Int32 or UInt32, since 65535 × 10 = 655350 exceeds
            // 16 bits. A fractional one such as 0.1 requires double. Nullable forms also pass.
            if (IsIntgerFromDouble(attribute.Coefficient, precision))
            {
                if (Math.Abs(attribute.Coefficient - 1) < precision)
                {
                    if (attribute.IsSigned && originalType != typeof(short) && originalType != typeof(short?))
                    {
                        sbResult.Append(property.Name + "的类型不正确,应该为Int16,实际为" + originalType.Name)
                            .Append(Environment.NewLine);
                    }

                    if (!attribute.IsSigned && originalType != typeof(ushort) && originalType != typeof(ushort?))
                    {
                        sbResult.Append(property.Name + "的类型不正确,应该为UInt16,实际为" + originalType.Name)
                            .Append(Environment.NewLine);
                    }
                }
                else
                {
                    if (attribute.IsSigned && originalType != typeof(int) && originalType != typeof(int?))
                    {
                        sbResult.Append(property.Name + "的类型不正确,应该为Int,实际为" + originalType.Name)
                            .Append(Environment.NewLine);
                    }

                    if (!attribute.IsSigned && originalType != typeof(uint) && originalType != typeof(uint?))
                    {
                        sbResult.Append(property.Name + "的类型不正确,应该为UInt,实际为" + originalType.Name)
                            .Append(Environment.NewLine);
                    }
                }
            }
            else if (originalType != typeof(double) && originalType != typeof(double?))
            {
                sbResult.Append(property.Name + "的类型不正确,应该为Double,实际为" + originalType.Name)
                    .Append(Environment.NewLine);
            }
        }

        List<int> orders = pairsDicCol.Select(p => p.Value)
            .Select(p => p.Order)
            .ToList();

        // Min and Max throw on an empty list, so the order checks run only when some property
        // carries a ColumnAttribute.
        if (orders.Any())
        {
            //读取模型的Orders应该唯一
            List<int> duplicateorders = orders
                .GroupBy(p => p)
                .Where(p => p.Count() > 1)
                .Select(p => p.Key)
                .ToList();

            if (duplicateorders.Any())
            {
                foreach (int order in duplicateorders)
                {
                    sbResult.Append($"排序{order}有重复").Append(Environment.NewLine);
                }
            }

            //读取模型的orders应该连续
            int minOrder = orders.Min();
            int maxOrder = orders.Max();
            // Every integer between the lowest and highest order must appear: orders 1, 2 and 4
            // report 3 as missing.
            for (int i = minOrder; i <= maxOrder; i++)
            {
                if (!orders.Contains(i))
                {
                    sbResult.Append($"Order遗漏{i}").Append(Environment.NewLine);
                }
            }
        }

        if (string.IsNullOrEmpty(sbResult.ToString()))
        {
            result = string.Empty;
            return true;
        }

        result = sbResult.ToString();
        return false;
    }

    /// <summary>
    /// Measures the distance above the floor: 10 and -2 give 0 and count as whole, while 0.1 gives
    /// 0.1 and -0.5 gives 0.5.
    /// </summary>
    private bool IsIntgerFromDouble(double value, double precision) => value - Math.Floor(value) < precision;
}
