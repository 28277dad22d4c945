using System;
using Seltavan.Business;
using Seltavan.Forms.ViewModel.ItemModel;

namespace Seltavan.Forms.ViewModel.Factory
{
    /// <summary>
    ///     Song item model factory
    /// </summary>
    /// <seealso cref="Seltavan.Forms.ViewModel.Factory.ISongItemModelFactory" />
    public class SongItemModelFactory : ISongItemModelFactory
    {
        private readonly IFileManager _fileManager;

        /// <summary>
        ///     Initializes a new instance of the <see cref="SongItemModelFactory" /> class.
        /// </summary>
        /// <param name="fileManager">The file manager.</param>
        /// <exception cref="System.ArgumentNullException">fileManager</exception>
        public SongItemModelFactory(IFileManager fileManager)
        {
            // Checked here because every item it creates uses this file manager to check for
            // downloads.
            _fileManager = fileManager ?? throw new ArgumentNullException(nameof(fileManager));
        }

        /// <summary>
        ///     Creates the item.
        /// </summary>
        /// <param name="song">The song.</param>
        /// <returns></returns>
        public SongItemModel CreateItem(SongEntity song)
        {
            // Each call starts a new background file check for the created item.
            return new SongItemModel(song, _fileManager);
        }
    }
}
