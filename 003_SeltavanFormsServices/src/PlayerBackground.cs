/*
 * Holds one player background image as a readable stream.
 */
using System.IO;

namespace Seltavan.Forms.Services
{
    public class PlayerBackground
    {
        public Stream Image { get; set; }
    }
}
