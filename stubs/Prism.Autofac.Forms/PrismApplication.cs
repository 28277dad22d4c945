// Stand-in for the Prism.Autofac.Forms package, which is not served: Prism's application and
// container on Autofac.
using System;
using Autofac;
using Prism.Ioc;
using Prism.Navigation;

namespace Prism.Autofac
{
    public abstract class PrismApplication : PrismApplicationBase
    {
        protected PrismApplication(IPlatformInitializer platformInitializer) : base(platformInitializer)
        {
        }

        protected override IContainerExtension CreateContainerExtension() => new AutofacContainerExtension();
    }

    public class AutofacContainerExtension : IContainerExtension
    {
        readonly ContainerBuilder _builder = new ContainerBuilder();
        IContainer _container;

        public void RegisterInstance<TInterface>(TInterface instance) =>
            _builder.RegisterInstance((object)instance).As<TInterface>().ExternallyOwned();

        public void RegisterSingleton<TFrom, TTo>() where TTo : TFrom =>
            _builder.RegisterType<TTo>().As<TFrom>().SingleInstance();

        public void Register<TFrom, TTo>() where TTo : TFrom => _builder.RegisterType<TTo>().As<TFrom>();

        public void RegisterForNavigation<TView>() => RegisterForNavigation(typeof(TView), null);

        public void RegisterForNavigation<TView, TViewModel>() => RegisterForNavigation(typeof(TView), typeof(TViewModel));

        void RegisterForNavigation(Type view, Type viewModel)
        {
            _builder.RegisterType(view);
            if (viewModel != null) _builder.RegisterType(viewModel);
            PageNavigationRegistry.Register(view, viewModel);
        }

        public void FinalizeExtension() => _container = _builder.Build();

        public object Resolve(Type type) => _container.Resolve(type);
    }
}
