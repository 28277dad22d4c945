namespace Seltavan.Midi
{
    /// <summary>
    /// A text or lyric meta event. Karaoke (.kar) text starts a paragraph with '\' and a line with
    /// '/', and its '@' tags are not lyrics; lyric events end a line with '\r' or '\n'.
    /// </summary>
    public class TextEvent : MidiEvent
    {
        public TextEvent(string text, MetaEventType metaEventType, long absoluteTime) : base(absoluteTime)
        {
            Text = text;
            MetaEventType = metaEventType;
        }

        public string Text { get; }

        public MetaEventType MetaEventType { get; }

        /// <summary>
        /// Time from the start of the song in microseconds, set by whoever knows the tempo.
        /// </summary>
        public long InTime { get; set; }

        public bool IsTextLyrics => MetaEventType == MetaEventType.TextEvent && !Text.StartsWith("@");

        public bool IsStartLine => Text.StartsWith("/") || Text.StartsWith("\\");

        public bool IsEndLine => Text.EndsWith("\r") || Text.EndsWith("\n");
    }
}
