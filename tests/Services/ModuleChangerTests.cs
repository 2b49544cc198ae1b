/*
 * ModuleChanger.LoadModule loads a named Prism module through the container's module manager,
 * navigates the named region to a view and raises ModuleChanged with the module name. The catalog,
 * the manager and the region manager are registered as instances first so that they can be
 * resolved from the container.
 */
using System.Linq;
using Prism.Ioc;
using Prism.Modularity;
using Prism.Regions;
using Services.Concrete;
using Tests.TestSupport;
using Xunit;

namespace Tests.Services
{
    public class ModuleChangerTests
    {
        private class MainView
        {
        }

        [Fact]
        public void LoadModuleLoadsTheModuleAndNavigatesARegionWithNoActiveView()
        {
            var c = TestContainer.Ensure();
            var catalog = new ModuleCatalog().AddModule(new ModuleInfo("Views"));
            var regions = new RegionManager();
            c.RegisterInstance<IModuleCatalog>(catalog);
            c.RegisterInstance<IModuleManager>(new ModuleManager(catalog));
            c.RegisterInstance<IRegionManager>(regions);
            var view = new MainView();
            // The view is added but not activated, so the region starts with no active view.
            regions.Regions["Main"].Add(view);
            var changer = new ModuleChanger();
            string changed = null;
            changer.ModuleChanged += (_, e) => changed = ((ModuleChangeEventArgs)e).ModuleName;

            changer.LoadModule("Views", nameof(MainView), "Main");

            Assert.Equal(ModuleState.Initialized, catalog.Modules.Single().State);
            // Navigating by the name "MainView" reaches the instance already in the region rather
            // than a new one.
            Assert.Same(view, regions.Regions["Main"].ActiveViews.Single());
            Assert.Equal("Views", changed);
        }
    }
}
