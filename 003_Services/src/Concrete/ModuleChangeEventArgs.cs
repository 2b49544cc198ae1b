namespace Services.Concrete;

/// <summary>
///     模块改变事件参数
/// </summary>
public class ModuleChangeEventArgs : EventArgs
{
    /// <summary>
    ///     初始化模块改变事件
    /// </summary>
    /// <param name="moduleName"></param>
    public ModuleChangeEventArgs(string moduleName)
    {
        // The name of the module that was requested to load.
        ModuleName = moduleName;
    }

    /// <summary>
    ///     加载的模块名称
    /// </summary>
    public string ModuleName { get; }
}
