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

            // Each load gets its own stream over the bytes, so a cell drawn again shows the image.
            Image = ImageSource.FromStream(() => new MemoryStream(ImageBytes));
        }
    }
}
