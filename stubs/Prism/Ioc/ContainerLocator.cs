// Stands in for Prism.Ioc.ContainerLocator (Prism is not served here): the one application-wide container.
namespace Prism.Ioc
{
    public static class ContainerLocator
    {
        public static IContainerExtension Current { get; private set; }

        public static IContainerProvider Container => Current;

        public static void SetContainerExtension(IContainerExtension containerExtension)
        {
            Current = containerExtension;
        }
    }
}
