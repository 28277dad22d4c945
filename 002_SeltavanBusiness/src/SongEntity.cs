/*
 * Plain settable song record; SongManager uses FileName to find or save the local file and Link as
 * the download address.
 */
namespace Seltavan.Business
{
    /// <summary>
    /// Song structure
    /// </summary>
    public class SongEntity
    {
        public long RowNumber { get; set; }

        public long Id { get; set; }

        public string Title { get; set; }

        public string Artist { get; set; }

        public string Link { get; set; }

        public string FileName { get; set; }

        public string FullName { get; set; }
    }
}
