// Stands in for Prism.Ioc.IContainerExtension (Prism is not served here): a container that registers and resolves.
namespace Prism.Ioc
{
    public interface IContainerExtension : IContainerProvider, IContainerRegistry
    {
    }
}
