// Stands in for Prism.Modularity.IModuleInfo (Prism is not served here).
namespace Prism.Modularity
{
    public interface IModuleInfo
    {
        string ModuleName { get; }

        ModuleState State { get; set; }
    }
}
