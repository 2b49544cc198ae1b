// Stands in for Prism.Ioc.IContainerProvider (Prism is not served here): resolving side of the container.
using System;

namespace Prism.Ioc
{
    public interface IContainerProvider
    {
        object Resolve(Type type);
    }
}
