// Stands in for Prism.Modularity.ModuleCatalog (Prism is not served here): the list of known modules.
using System.Collections.Generic;

namespace Prism.Modularity
{
    public class ModuleCatalog : IModuleCatalog
    {
        private readonly List<IModuleInfo> _modules = new List<IModuleInfo>();

        public IEnumerable<IModuleInfo> Modules => _modules;

        public ModuleCatalog AddModule(IModuleInfo moduleInfo)
        {
            _modules.Add(moduleInfo);
            return this;
        }
    }
}
