using System.IO;
using System.Threading.Tasks;

namespace Seltavan.Business
{
    /// <summary>
    /// Interface for handling file operations
    /// </summary>
    public interface IFileManager
    {
        /// <summary>
        /// Saves a given stream of data with specified file name
        /// </summary>
        /// <param name="dataStream">a given stream of data</param>
        /// <param name="fileName">to save</param>
        /// <returns>full file path</returns>
        Task<string> SaveFile(Stream dataStream, string fileName);
        /// <summary>
        /// Opens a file for reading
        /// </summary>
        /// <param name="fileName">to open</param>
        /// <returns>Stream object for reading</returns>
        Stream OpenFile(string fileName);
        /// <summary>
        /// Determine whether a song's file exists
        /// </summary>
        /// <param name="fileName">file name</param>
        /// <returns>whether song file exists</returns>
        bool SongExists(string fileName);
        /// <summary>
        /// Retrieves the full path of song file given its file name
        /// </summary>
        /// <param name="fileName">file name</param>
        /// <returns>full path of song file</returns>
        string GetFilePath(string fileName);
    }
}
