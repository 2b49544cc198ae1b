// Stands in for Prism.Modularity.ModuleState (Prism is not served here).
namespace Prism.Modularity
{
    public enum ModuleState
    {
        NotStarted,
        Initialized
    }
}
