/*
 * Declares a converter that transports a device model over a named port, steered by a settable
 * trigger.
 */
using Domin.Abstract;
using Domin.Mods;

namespace Services.Abstract
{
    public interface IModelConverter
    {
        ModelConvertTrigger Trigger { set; get; }
        void Transport(DeviceModelBase device, string portName);

        void SetTriggersValue(ModelConvertTrigger value);
    }
}
