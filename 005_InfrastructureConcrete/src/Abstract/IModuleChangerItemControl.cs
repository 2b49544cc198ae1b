/*
 * Contract for a control that loads by module, view and region name, given a sequence of user
 * controls.
 */
using System.Collections.Generic;
using System.Windows.Controls;

namespace Infrastructure.Abstract
{
    /// <summary>
    /// 模块改变器用户控件
    /// </summary>
    public interface IModuleChangerItemControl
    {
        void LoadModule(string moduleName, string viewName, string regionName, IEnumerable<UserControl> views);
    }
}
