using System.ComponentModel;
using System.Windows.Controls;
using Domin.Abstract;
using Infrastructure;
using Prism.Events;
using Prism.Ioc;

namespace GeneralView.Views.MainViews
{
    /// <summary>
    /// Base of the device tab views. The view is its own DataContext and its XAML binds Device.*,
    /// so every set of Device, even of the same device again, makes all those bindings read the
    /// device afresh; that is how the models that do not notify their readings get shown anew.
    /// </summary>
    public class ModsViewBase : UserControl, IModsView, INotifyPropertyChanged
    {
        private DeviceModelBase _device;

        public ModsViewBase()
        {
            DataContext = this;
        }

        public DeviceModelBase Device
        {
            get => _device;
            set
            {
                _device = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Device)));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// For the views the shell creates without a device. On each tick the shell publishes
        /// SendPortsObject with the device of the selected tab of the selected port, and the only
        /// visible tab view is that tab's content, so the visible view takes the published device.
        /// </summary>
        protected void TakeDeviceFromSendPortsObject()
        {
            ContainerLocator.Current.Resolve<IEventAggregator>().GetEvent<SendPortsObject>().Subscribe(p =>
            {
                if (IsVisible)
                {
                    Device = p.Device as DeviceModelBase;
                }
            });
        }
    }
}
