// Stands in for Prism.Modularity.IModuleManager (Prism is not served here).
namespace Prism.Modularity
{
    public interface IModuleManager
    {
        void LoadModule(string moduleName);
    }
}
