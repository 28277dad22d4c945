/*
 * Base class for the page view models. It holds the navigation service and shared core services,
 * and it exposes IsBusy for binding. On each navigation it asks the platform, through a
 * "ChangeOrientation" message, for the orientation that subclasses choose by overriding
 * RequestedOrientation.
 */
using Seltavan.Common.Enum;
using Prism.Mvvm;
using Prism.Navigation;

namespace Seltavan.Forms.ViewModel
{
    public class ViewModelBase : BindableBase, INavigationAware, IDestructible, INavigatingAware
    {
        private bool _isBusy;

        public ViewModelBase(INavigationService navigationService, IViewModelCoreServices coreServices)
        {
            CoreServices = coreServices;
            Navigation = navigationService;
        }

        protected INavigationService Navigation { get; }

        protected IViewModelCoreServices CoreServices { get; }

        /// <summary>
        /// Portrait is the default; the player pages override this to ask for landscape.
        /// </summary>
        protected virtual ScreenOrientation RequestedOrientation => ScreenOrientation.Portrait;

        public bool IsBusy
        {
            get => _isBusy;
            set => SetProperty(ref _isBusy, value);
        }

        public virtual void Destroy()
        {
        }

        public virtual void OnNavigatedFrom(INavigationParameters parameters)
        {
        }

        /// <summary>
        /// Overrides that call base send the orientation message again after arrival, so it is sent
        /// both while navigating and after.
        /// </summary>
        public virtual void OnNavigatedTo(INavigationParameters parameters)
        {
            CoreServices.Send("ChangeOrientation", RequestedOrientation);
        }

        /// <summary>
        /// Sends the orientation before the page is shown.
        /// </summary>
        public virtual void OnNavigatingTo(INavigationParameters parameters)
        {
            CoreServices.Send("ChangeOrientation", RequestedOrientation);
        }
    }
}
