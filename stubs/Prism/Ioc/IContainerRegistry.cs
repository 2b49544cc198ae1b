// Stands in for Prism.Ioc.IContainerRegistry (Prism is not served here): registering side of the container.
using System;

namespace Prism.Ioc
{
    public interface IContainerRegistry
    {
        /// <summary>
        /// One instance of <paramref name="to"/> for this registration.
        /// </summary>
        IContainerRegistry RegisterSingleton(Type from, Type to);

        IContainerRegistry RegisterInstance(Type type, object instance);
    }
}
