// Stand-in for the Prism.Forms package, which is not served: the container's interfaces.
using System;
using Prism.Ioc;

namespace Prism
{
    public interface IPlatformInitializer
    {
        void RegisterTypes(IContainerRegistry containerRegistry);
    }
}

namespace Prism.Ioc
{
    public interface IContainerRegistry
    {
        void RegisterInstance<TInterface>(TInterface instance);
        void RegisterSingleton<TFrom, TTo>() where TTo : TFrom;
        void Register<TFrom, TTo>() where TTo : TFrom;

        /// <summary>
        /// Makes the page reachable by its class name; its view model, if any, is resolved as its
        /// BindingContext.
        /// </summary>
        void RegisterForNavigation<TView>();
        void RegisterForNavigation<TView, TViewModel>();
    }

    public interface IContainerProvider
    {
        object Resolve(Type type);
    }

    /// <summary>
    /// What a container extension is: registered first, resolved from once built.
    /// </summary>
    public interface IContainerExtension : IContainerRegistry, IContainerProvider
    {
        void FinalizeExtension();
    }
}
