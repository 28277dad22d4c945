using System.Threading.Tasks;

namespace Seltavan.Forms.ViewModel
{
  /// <summary>
  ///     View model core services interface
  /// </summary>
  public interface IViewModelCoreServices
  {
    /// <summary>
    ///     Sends the specified message.
    /// </summary>
    /// <param name="message">The message.</param>
    void Send(string message);

    /// <summary>
    /// Sends the specified message.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="message">The message.</param>
    /// <param name="param">The paramater.</param>
    void Send<T>(string message, T param);

    /// <summary>
    /// Sends the specified message.
    /// </summary>
    /// <typeparam name="TSender">The type of the sender.</typeparam>
    /// <typeparam name="TParam">The type of the param.</typeparam>
    /// <param name="sender">The sender.</param>
    /// <param name="message">The message.</param>
    /// <param name="param">The param.</param>
    void Send<TSender, TParam>(TSender sender, string message, TParam param)
      where TSender : class;

    /// <summary>
    ///     Displays an alert.
    /// </summary>
    /// <param name="message">The message.</param>
    /// <param name="title">The title.</param>
    /// <param name="close">The close button text.</param>
    Task Alert(string message, string title = "", string close = "Close");

    /// <summary>
    ///     Displays a confirm dialog.
    /// </summary>
    /// <param name="message">The message to show.</param>
    /// <param name="title">The title of the popup.</param>
    /// <param name="accept">The text of the accept button.</param>
    /// <param name="cancel">The text of the cancel button.</param>
    /// <returns>
    ///     <c>true</c> if accepted otherwise <c>false</c>
    /// </returns>
    Task<bool> Confirm(string message, string title = "", string accept = "Yes", string cancel = "No");
  }
}
