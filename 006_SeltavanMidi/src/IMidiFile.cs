/*
 * Exposes a read MIDI file's per-track events and its ticks-per-quarter-note resolution.
 */
namespace Seltavan.Midi
{
    public interface IMidiFile
    {
        MidiEventCollection Events { get; }

        int DeltaTicksPerQuarterNote { get; }
    }
}
