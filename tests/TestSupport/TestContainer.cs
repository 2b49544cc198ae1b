using Infrastructure.Abstract;
using Infrastructure.Concrete;
using Prism.Events;
using Prism.Ioc;
using Prism.Unity;

namespace Tests.TestSupport
{
    /// <summary>
    /// Installs one container for the whole run, with the registrations the program's classes
    /// resolve on their own (ILogger, IModbusDataHandler, IEventAggregator), and returns it so a
    /// test can add more.
    /// </summary>
    public static class TestContainer
    {
        private static readonly object Gate = new object();

        public static IContainerExtension Ensure()
        {
            lock (Gate)
            {
                if (ContainerLocator.Current == null)
                {
                    var c = new UnityContainerExtension();
                    c.RegisterSingleton<ILogger, Logger>();
                    c.RegisterSingleton<IModbusDataHandler, ModbusDataHandler>();
                    c.RegisterSingleton<IEventAggregator, EventAggregator>();
                    ContainerLocator.SetContainerExtension(c);
                }
                return ContainerLocator.Current;
            }
        }
    }
}
