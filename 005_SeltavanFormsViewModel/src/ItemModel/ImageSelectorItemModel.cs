/*
 * Bindable image tile for a picker, whose command hands the stored image bytes to the callback
 * given at construction.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace Seltavan.Forms.ViewModel.ItemModel
{
    public class ImageSelectorItemModel : Prism.Mvvm.BindableBase
    {
        public ImageSelectorItemModel(Action<byte[]> selectedAction)
        {
            SelectedAction = selectedAction;
        }

        /// <summary>
        /// A tile built from a file name has no callback or bytes, so its command does nothing.
        /// </summary>
        public ImageSelectorItemModel(string fileName)
        {
            Image = ImageSource.FromFile(fileName);
        }

        protected byte[] ImageBytes { get; set; }

        public ImageSource Image { get;protected set; }

        protected readonly Action<byte[]> SelectedAction;

        public ICommand SelectImageCommand => new Command(SelectImage);

        private void SelectImage(object obj)
        {
            SelectedAction?.Invoke(ImageBytes);
        }
    }
}
