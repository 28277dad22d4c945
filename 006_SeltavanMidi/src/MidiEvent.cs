namespace Seltavan.Midi
{
    /// <summary>
    /// An event of a track; AbsoluteTime is in ticks from the start of the song.
    /// </summary>
    public abstract class MidiEvent
    {
        protected MidiEvent(long absoluteTime)
        {
            AbsoluteTime = absoluteTime;
        }

        public long AbsoluteTime { get; }
    }
}
