// Stands in for Prism.Modularity.ModuleInfo (Prism is not served here): a named module in the catalog.
namespace Prism.Modularity
{
    public class ModuleInfo : IModuleInfo
    {
        public ModuleInfo(string moduleName)
        {
            ModuleName = moduleName;
        }

        public string ModuleName { get; }

        public ModuleState State { get; set; } = ModuleState.NotStarted;
    }
}
