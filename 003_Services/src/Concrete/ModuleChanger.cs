/*
 * Loads a Prism module on demand and navigates a region to one of its views, optionally passing a
 * port name. It raises ModuleChanged when navigation completes. LoadModule stores the event
 * argument in a field that the navigation callback reads later, so the callback reports the module
 * of the most recent LoadModule call.
 */
using Infrastructure.Abstract;
using Prism.Ioc;
using Prism.Modularity;
using Prism.Regions;

namespace Services.Concrete;

/// <summary>
///     模块改变
/// </summary>
public class ModuleChanger : IModuleChanger
{
    /// <summary>
    /// Resolved once when the type is initialised, so the container must be set up before
    /// ModuleChanger is first used.
    /// </summary>
    private static readonly IModuleManager ModuleManager = ContainerLocator.Current.Resolve<IModuleManager>();
    private static readonly IRegionManager RegionManager = ContainerLocator.Current.Resolve<IRegionManager>();
    private static readonly IModuleCatalog ModuleCatalog = ContainerLocator.Current.Resolve<IModuleCatalog>();
    private ModuleChangeEventArgs _moduleChangeEventArgs;

    /// <summary>
    ///     加载该模块的首页
    ///     加载到那个区域上
    ///     首先加载模块
    ///     其次导航到指定的模块
    /// </summary>
    /// <param name="moduleName">名称</param>
    /// <param name="viewName">视图名称</param>
    /// <param name="regionName"></param>
    /// <param name="ps">路由参数可选,例如端口名称</param>
    /// <returns></returns>
    public void LoadModule(string moduleName, string viewName, string regionName, string? ps = null)
    {
        //1.获取主区域对象
        IRegion region = RegionManager.Regions[regionName];
        _moduleChangeEventArgs = new ModuleChangeEventArgs(moduleName);
        //2.加载模块到内存
        if (!ModuleCatalog.Modules.Where(m => m.State == ModuleState.Initialized).Select(m => m.ModuleName)
                .Contains(moduleName))
        {
            ModuleManager.LoadModule(moduleName);
        }

        //4.若前往该模块上的某个页面，则获取当前位于主区域的对象名称
        // With no active view yet, as on the first navigation, there is nothing to compare with.
        object? firstView = region.ActiveViews.FirstOrDefault();
        if (firstView == null)
        {
            ToSpecifiedViewMainregion(viewName, regionName, ps);
            return;
        }
        //5.获取该名称中的视图名称部分
        int index = firstView.ToString().LastIndexOf(".", StringComparison.Ordinal);
        // The active view's ToString, by default its full type name, is cut after the last dot:
        // MyApp.Views.HomeView gives HomeView, and with no dot the whole string is kept. A match
        // returns without navigating or raising ModuleChanged, even when ps differs.
        string viewNowIn = firstView.ToString().Substring(index + 1);
        //6.如果当前名称与导航名称相同,则不需要在切换位置了
        if (string.CompareOrdinal(viewName, viewNowIn) == 0)
            return;
        //5.导航到对应的页面,并在路由参数中携带端口名称
        ToSpecifiedViewMainregion(viewName, regionName, ps);
    }

    /// <summary>
    ///     模块被改变时触发
    /// </summary>
    public event EventHandler ModuleChanged;

    private void ToSpecifiedViewMainregion(string viewName, string regionName, string? paramStrings)
    {
        NavigationParameters navigationParameters = new();
        navigationParameters.Add("PortName", paramStrings);

        // NavigationParameters renders as a query string, so port name COM3 gives the relative URI
        // viewName?PortName=COM3.
        var uri = !string.IsNullOrEmpty(paramStrings)
            ? new Uri(viewName + navigationParameters, UriKind.Relative)
            : new Uri(viewName, UriKind.Relative);
        //进行跳转
        RegionManager.RequestNavigate(regionName, uri, CallBack);
    }

    private void CallBack(NavigationResult result)
    {
        // Raised whatever the navigation outcome, since result is not inspected.
        OnModuleChanged(_moduleChangeEventArgs);
    }

    /// <summary>
    ///     模块改变的事件
    /// </summary>
    /// <param name="e"></param>
    protected virtual void OnModuleChanged(ModuleChangeEventArgs e)
    {
        ModuleChanged?.Invoke(this, e);
    }
}
