/*
 * Wraps the dialog service and messaging center for view models. Alerts and confirmations always
 * run on the main thread, so callers on background threads can use them. The Send overloads
 * publish messages with this service or a given object as the sender.
 */
using System.Threading.Tasks;
using Prism.Mvvm;
using Prism.Services;
using Xamarin.Forms;

namespace Seltavan.Forms.ViewModel
{
    public class ViewModelCoreServices : BindableBase, IViewModelCoreServices
    {
        private readonly IMessagingCenter _messaging;
        private readonly IPageDialogService _dialogService;

        public ViewModelCoreServices(IMessagingCenter messaging, IPageDialogService dialogService)
        {
            _messaging = messaging;
            _dialogService = dialogService;
        }

        /// <summary>
        /// The returned task completes when the dialog is dismissed, because the inner display task
        /// is returned to InvokeOnMainThreadAsync.
        /// </summary>
        public async Task Alert(string message, string title = "", string close = "Close")
        {
            await Device.InvokeOnMainThreadAsync(() => _dialogService.DisplayAlertAsync(title, message, close));
        }

        public async Task<bool> Confirm(string message, string title = "", string accept = "Yes",
            string cancel = "No")
        {
            // True when the user taps the accept button, false for cancel.
            return await Device.InvokeOnMainThreadAsync(() => _dialogService.DisplayAlertAsync(title, message, accept, cancel));
        }

        public void Send(string message)
        {
            // Subscribers must register with this service's type, or a base type, as the sender to
            // receive the message.
            _messaging.Send(this, message);
        }

        public void Send<T>(string message, T param)
        {
            _messaging.Send<object, T>(this, message, param);
        }

        /// <summary>
        /// Lets a caller name its own sender, so subscribers filtering on that sender type receive
        /// the message.
        /// </summary>
        public void Send<TSender, TParam>(TSender sender, string message, TParam param) where TSender : class
        {
            _messaging.Send(sender, message, param);
        }
    }
}
