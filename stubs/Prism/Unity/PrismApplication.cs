// Stands in for Prism.Unity.PrismApplication (Prism is not served here): the WPF application start over the Unity container.
using System.Windows;
using System.Windows.Markup;
using Prism.Events;
using Prism.Ioc;
using Prism.Modularity;
using Prism.Regions;

[assembly: XmlnsDefinition("http://prismlibrary.com/", "Prism.Unity")]

namespace Prism.Unity
{
    /// <summary>
    /// On start-up: installs the container, registers the event aggregator, module catalog, module
    /// manager and region manager as singletons, then RegisterTypes, ConfigureModuleCatalog,
    /// CreateShell (which becomes MainWindow) and OnInitialized.
    /// </summary>
    public abstract class PrismApplication : Application
    {
        public IContainerProvider Container => ContainerLocator.Container;

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            UnityContainerExtension container = new UnityContainerExtension();
            ContainerLocator.SetContainerExtension(container);
            container.RegisterSingleton<IEventAggregator, EventAggregator>();
            container.RegisterSingleton<IModuleCatalog, ModuleCatalog>();
            container.RegisterSingleton<IModuleManager, ModuleManager>();
            container.RegisterSingleton<IRegionManager, RegionManager>();
            RegisterTypes(container);
            ConfigureModuleCatalog(container.Resolve<IModuleCatalog>());
            Window shell = CreateShell();
            if (shell != null)
                MainWindow = shell;
            OnInitialized();
        }

        protected abstract void RegisterTypes(IContainerRegistry containerRegistry);

        protected abstract Window CreateShell();

        protected virtual void ConfigureModuleCatalog(IModuleCatalog moduleCatalog)
        {
        }

        /// <summary>
        /// Shows the shell.
        /// </summary>
        protected virtual void OnInitialized()
        {
            MainWindow?.Show();
        }
    }
}
