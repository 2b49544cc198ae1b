/*
 * Publishes device models on the Prism event aggregator according to the current Trigger. A
 * private helper copies values between model types by matching Modbus addresses. Trigger is set
 * directly or through SetTriggersValue and is read on each Transport call.
 */
using System.Reflection;
using Domin.Abstract;
using Domin.Entities;
using Domin.Mods;
using Infrastructure.Abstract;
using Infrastructure.Attributes;
using Prism.Events;
using Services.Abstract;

namespace Services.Concrete;

/// <summary>
///     模型转换器
/// </summary>
public class ModelConverter : IModelConverter
{
    private readonly IEventAggregator _aggregator;

    private readonly IModbusDataHandler _handler;

    /// <summary>
    ///     模型转换器
    /// </summary>
    public ModelConverter(IEventAggregator aggregator, IModbusDataHandler handler)
    {
        _aggregator = aggregator;
        _handler = handler;
    }

    /// <summary>
    ///     模式转换的触发方式
    /// </summary>
    public ModelConvertTrigger Trigger { get; set; }

    /// <summary>
    ///     根据触发方式发布设备模型
    /// </summary>
    public void Transport(DeviceModelBase device, string portName)
    {
        // Nothing is published without a port name or a device, or while the trigger is Auto; of
        // the other trigger values only AutoTest_Ph1000_Run has a case, so the rest do nothing.
        if (string.IsNullOrEmpty(portName) || Trigger == ModelConvertTrigger.Auto || device == null)
            return;
        switch (Trigger)
        {
            case ModelConvertTrigger.AutoTest_Ph1000_Run:
                // Only Ph1000M devices are announced; any other model in this mode is ignored.
                if (device is Ph1000M model)
                {
                    _aggregator.GetEvent<SentPh1000TestMod>().Publish(model);
                }

                break;
        }
    }

    /// <summary>
    ///     复制模型
    /// </summary>
    private T Copy<T>(object source)
    {
        // Properties are paired by Modbus address, not name; target properties with no source at
        // that address keep the defaults of T's parameterless constructor, which
        // Activator.CreateInstance requires.
        var loadType = source.GetType();
        var targetType = typeof(T);
        T result = Activator.CreateInstance<T>();
        foreach (var targetProperty in targetType.GetProperties())
        {
            //找到拥有设备特性的属性
            var targetAttr = targetProperty.GetCustomAttributes(typeof(ModbusAttribute), false)
                .FirstOrDefault() as ModbusAttribute;
            if (targetAttr != null)
            {
                PropertyInfo? p = loadType.GetProperties().FirstOrDefault(p =>
                {
                    var attr = p.GetCustomAttributes(typeof(ModbusAttribute), false).FirstOrDefault() as
                        ModbusAttribute;
                    return attr != null && attr.Address == targetAttr.Address;
                });

                if (p != null) //有对应的属性
                {
                    try
                    {
                        //直接对应赋值
                        targetProperty.SetValue(result, p.GetValue(source));
                    }
                    catch (Exception ex)
                    {
                        // A failing SetValue, such as a type mismatch, is rethrown as a plain
                        // Exception whose message ends with the target property name.
                        throw new Exception(ex.Message + "." + targetProperty.Name);
                    }
                }
            }
        }

        return result;
    }


    /// <summary>
    ///     更改模式转换的触发器
    /// </summary>
    /// <param name="value"></param>
    public void SetTriggersValue(ModelConvertTrigger value) => Trigger = value;
}
