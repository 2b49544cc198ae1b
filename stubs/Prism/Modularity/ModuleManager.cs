// Stands in for Prism.Modularity.ModuleManager (Prism is not served here): marks catalog modules as loaded.
using System;
using System.Linq;

namespace Prism.Modularity
{
    /// <summary>
    /// Modules carry no code of their own here, so loading one only marks it Initialized.
    /// </summary>
    public class ModuleManager : IModuleManager
    {
        private readonly IModuleCatalog _moduleCatalog;

        public ModuleManager(IModuleCatalog moduleCatalog)
        {
            _moduleCatalog = moduleCatalog;
        }

        public void LoadModule(string moduleName)
        {
            IModuleInfo module = _moduleCatalog.Modules.FirstOrDefault(m => m.ModuleName == moduleName)
                ?? throw new InvalidOperationException($"Module '{moduleName}' is not in the module catalog.");
            module.State = ModuleState.Initialized;
        }
    }
}
