using Domin.Entities;
using Prism.Events;

namespace Services;

/// <summary>
///     发送体检仪模式事件
/// </summary>
public class SentPh1000TestMod : PubSubEvent<Ph1000M>
{
}
