using System;
using System.IO;
using System.Threading.Tasks;

namespace Seltavan.Business
{
    /// <summary>
    /// Handles file operations, such as determine whether a song's file is already downloaded
    /// </summary>
    public class FileManager : IFileManager
    {
        private readonly string _localFolder;

        /// <summary>
        /// All song files live flat in the local application data folder.
        /// </summary>
        public FileManager()
        {
            _localFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
        }

        /// <summary>
        /// Determine whether a song's file exists
        /// </summary>
        /// <param name="fileName">file name</param>
        /// <returns>whether song file exists</returns>
        public bool SongExists(string fileName)
        {
            return File.Exists(Path.Combine(_localFolder, fileName));
        }

        /// <summary>
        /// Retrieves the full path of song file given its file name
        /// </summary>
        /// <param name="fileName">file name</param>
        /// <returns>full path of song file</returns>
        public string GetFilePath(string fileName)
        {
            return Path.Combine(_localFolder, fileName);
        }

        /// <summary>
        /// Any existing file of that name is replaced, so a re-download overwrites rather than
        /// appends to stale bytes.
        /// </summary>
        public async Task<string> SaveFile(Stream dataStream, string fileName)
        {
            var filePath = Path.Combine(_localFolder, fileName);

            // Deleting first matters because OpenWrite does not truncate; a shorter download would
            // otherwise leave old trailing bytes.
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }

            using (var fileStream = File.OpenWrite(filePath))
            {
                // Rewinds seekable streams so a partly read source is still copied whole;
                // non-seekable streams copy from their current position.
                if (dataStream.CanSeek) { dataStream.Position = 0; }
                await dataStream.CopyToAsync(fileStream);
            }

            return filePath;
        }

        public Stream OpenFile(string fileName)
        {
            // Takes a full path, as returned by SaveFile or GetFilePath, not a bare file name
            // under the local folder.
            return File.OpenRead(fileName);
        }
    }
}
