/*
 * Contract with a load call by module, view and region name, plus a change event.
 */
using System;

namespace Infrastructure.Abstract
{
    /// <summary>
    /// 模块改变器
    /// </summary>
    public interface IModuleChanger
    {
        void LoadModule(string moduleName, string viewName, string regionName, string ps = null);

        event EventHandler ModuleChanged;
    }
}
