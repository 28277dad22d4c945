using System;
using System.IO;
using Xamarin.Forms;

namespace Seltavan.Forms.ViewModel.ItemModel
{
    /// <summary>
    /// Image item built from a stream, keeping both the bytes and a displayable source.
    /// </summary>
    public class DefaultImageSelectorItemModel : ImageSelectorItemModel
    {
        public DefaultImageSelectorItemModel(Stream stream, Action<byte[]> selectedAction) : base(selectedAction)
        {
            var ms = new MemoryStream();

            // Reads the whole stream from its current position; the caller keeps ownership of it.
            stream.CopyTo(ms);

            ImageBytes = ms.ToArray();

            // Rewound so the image source reads from the start; the same MemoryStream is handed
            // back on every call.
            ms.Seek(0, SeekOrigin.Begin);

            Image = ImageSource.FromStream(() => ms);
        }
    }
}
