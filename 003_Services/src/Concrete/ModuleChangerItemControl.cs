/*
 * Loads a Prism module unless the catalog already lists it as Initialized. It then adds and
 * activates each supplied view in the named region and requests navigation to viewName. Unlike
 * ModuleChanger it passes no parameters and raises no event when navigation finishes.
 */
using System.Windows.Controls;
using Infrastructure.Abstract;
using Prism.Ioc;
using Prism.Modularity;
using Prism.Regions;

namespace Services.Concrete;

/// <summary>
///     模块改变器用户控件
/// </summary>
public class ModuleChangerItemControl : IModuleChangerItemControl
{
    /// <summary>
    /// Resolved once when the type is initialised, so the container must exist before this class is
    /// first used.
    /// </summary>
    private static readonly IModuleManager ModuleManager = ContainerLocator.Current.Resolve<IModuleManager>();
    private static readonly IRegionManager RegionManager = ContainerLocator.Current.Resolve<IRegionManager>();
    private static readonly IModuleCatalog ModuleCatalog = ContainerLocator.Current.Resolve<IModuleCatalog>();

    /// <summary>
    ///     加载该模块的首页
    ///     加载到那个区域上
    ///     首先加载模块
    ///     其次导航到指定的模块
    /// </summary>
    /// <param name="moduleName">模块名称</param>
    /// <param name="viewName">视图名称</param>
    /// <param name="regionName">区域名称</param>
    /// <param name="views"></param>
    /// <returns></returns>
    public void LoadModule(string moduleName, string viewName, string regionName,
        IEnumerable<UserControl> views)
    {
        //1.获取主区域对象
        IRegion region = RegionManager.Regions[regionName];
        
        //2.加载模块到内存
        if (!ModuleCatalog.Modules.Where(m => m.State == ModuleState.Initialized).Select(m => m.ModuleName)
                .Contains(moduleName))
        {
            ModuleManager.LoadModule(moduleName);
        }

        //4.模块加载后,重新导航到具体的页面
        foreach (var view in views)
        {
            // views must not be null; each view is added and activated in order before the
            // navigation request.
            region.Add(view);
            region.Activate(view);
        }

        //5.导航到对应的页面 
        RegionManager.RequestNavigate(regionName, new Uri(viewName, UriKind.Relative));
    }
}
