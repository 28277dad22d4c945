/*
 * Holds a read file's tracks and tick resolution as given, storing the references and checking
 * nothing.
 */
namespace Seltavan.Midi
{
    public class MidiFile : IMidiFile
    {
        public MidiFile(MidiEventCollection events, int deltaTicksPerQuarterNote)
        {
            Events = events;
            DeltaTicksPerQuarterNote = deltaTicksPerQuarterNote;
        }

        public MidiEventCollection Events { get; }

        public int DeltaTicksPerQuarterNote { get; }
    }
}
