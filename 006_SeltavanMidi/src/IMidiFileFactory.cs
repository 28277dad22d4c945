using System.IO;

namespace Seltavan.Midi
{
    public interface IMidiFileFactory
    {
        /// <summary>
        /// Reads a MIDI file; null when the stream holds none.
        /// </summary>
        IMidiFile CreateMidiFile(Stream stream);
    }
}
