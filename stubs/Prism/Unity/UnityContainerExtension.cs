// Stands in for Prism.Unity.UnityContainerExtension (Prism is not served here): hands Prism's container calls on to Unity.
using System;
using Prism.Ioc;
using Unity;

namespace Prism.Unity
{
    /// <summary>
    /// Unity builds unregistered concrete types itself and injects their constructor parameters.
    /// </summary>
    public class UnityContainerExtension : IContainerExtension
    {
        private readonly IUnityContainer _container = new UnityContainer();

        public UnityContainerExtension()
        {
            _container.RegisterInstance<IContainerExtension>(this);
            _container.RegisterInstance<IContainerProvider>(this);
            _container.RegisterInstance<IContainerRegistry>(this);
        }

        public object Resolve(Type type)
        {
            return _container.Resolve(type);
        }

        public IContainerRegistry RegisterSingleton(Type from, Type to)
        {
            _container.RegisterSingleton(from, to);
            return this;
        }

        public IContainerRegistry RegisterInstance(Type type, object instance)
        {
            _container.RegisterInstance(type, instance);
            return this;
        }
    }
}
