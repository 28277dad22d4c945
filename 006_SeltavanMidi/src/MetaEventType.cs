namespace Seltavan.Midi
{
    /// <summary>
    /// Text meta event types, with their numbers in the MIDI file.
    /// </summary>
    public enum MetaEventType : byte
    {
        TextEvent = 1,
        Copyright = 2,
        SequenceTrackName = 3,
        TrackInstrumentName = 4,
        Lyric = 5,
        Marker = 6,
        CuePoint = 7
    }
}
