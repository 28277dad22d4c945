/*
 * A tempo change: from its AbsoluteTime on, a quarter note lasts MicrosecondsPerQuarterNote µs, so
 * 500000 gives 120 beats a minute.
 */
namespace Seltavan.Midi
{
    public class TempoEvent : MidiEvent
    {
        public TempoEvent(int microsecondsPerQuarterNote, long absoluteTime) : base(absoluteTime)
        {
            MicrosecondsPerQuarterNote = microsecondsPerQuarterNote;
        }

        public int MicrosecondsPerQuarterNote { get; }
    }
}
