/*
 * Bindable list item for a song that copies title and artist from the entity, then checks on a
 * background task whether the song file exists and stores the result in FileDownloaded.
 */
using System.Threading.Tasks;
using Seltavan.Business;
using Prism.Mvvm;

namespace Seltavan.Forms.ViewModel.ItemModel
{
    public class SongItemModel : BindableBase
    {
        private string _artist;
        private bool _fileDownloaded;

        private string _title;

        public SongItemModel(SongEntity song, IFileManager fileManager)
        {
            Title = song.Title;
            Artist = song.Artist;

            Entity = song;

            // The constructor returns before this check ends. FileDownloaded stays false until
            // then, and its change notice is raised on the background thread.
            Task.Run(() =>
            {
                CheckFileExists(fileManager);
            });
        }

        private void CheckFileExists(IFileManager fileManager)
        {
            FileDownloaded = fileManager.SongExists(Entity.FileName);
        }

        public SongEntity Entity { get; }

        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        public string Artist
        {
            get => _artist;
            set => SetProperty(ref _artist, value);
        }

        public bool FileDownloaded
        {
            get => _fileDownloaded;
            set => SetProperty(ref _fileDownloaded, value);
        }
    }
}
