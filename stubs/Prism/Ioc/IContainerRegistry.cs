// Stands in for Prism.Ioc.IContainerRegistry (Prism is not served here): registering side of the container.
using System;

namespace Prism.Ioc
{
    public interface IContainerRegistry
    {
        /// <summary>
        /// A new instance of <paramref name="to"/> on every resolve.
        /// </summary>
        IContainerRegistry Register(Type from, Type to);

        /// <summary>
        /// One instance of <paramref name="to"/> for this registration.
        /// </summary>
        IContainerRegistry RegisterSingleton(Type from, Type to);

        IContainerRegistry RegisterInstance(Type type, object instance);
    }
}
