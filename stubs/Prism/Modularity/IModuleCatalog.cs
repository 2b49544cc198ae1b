// Stands in for Prism.Modularity.IModuleCatalog (Prism is not served here).
using System.Collections.Generic;

namespace Prism.Modularity
{
    public interface IModuleCatalog
    {
        IEnumerable<IModuleInfo> Modules { get; }
    }
}
