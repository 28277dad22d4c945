/*
 * Deserialization target for the embedded song list; SongManager returns its Songs collection.
 */
using System.Collections.Generic;

namespace Seltavan.Business
{
    /// <summary>
    /// Song list
    /// </summary>
    public class SongListResponse
    {
        public int SongCount { get; set; }

        public IEnumerable<SongEntity> Songs { get; set; }
    }
}
