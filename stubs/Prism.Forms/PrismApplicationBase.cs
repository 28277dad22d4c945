// Stand-in for the Prism.Forms package, which is not served: the application that builds the
// container and starts navigation.
using Prism.Ioc;
using Prism.Navigation;
using Prism.Services;
using Xamarin.Forms;

namespace Prism
{
    public abstract class PrismApplicationBase : Application
    {
        /// <summary>
        /// Registers Prism's services, the platform's types and the app's, builds the container,
        /// then calls OnInitialized.
        /// </summary>
        protected PrismApplicationBase(IPlatformInitializer platformInitializer)
        {
            var container = CreateContainerExtension();
            container.RegisterInstance<IContainerProvider>(container);
            container.RegisterSingleton<INavigationService, PageNavigationService>();
            container.RegisterSingleton<IPageDialogService, PageDialogService>();
            platformInitializer?.RegisterTypes(container);
            RegisterTypes(container);
            container.FinalizeExtension();
            NavigationService = (INavigationService)container.Resolve(typeof(INavigationService));
            OnInitialized();
        }

        protected INavigationService NavigationService { get; }

        protected abstract IContainerExtension CreateContainerExtension();

        protected abstract void RegisterTypes(IContainerRegistry containerRegistry);

        protected abstract void OnInitialized();
    }
}
