/*
 * Parses the embedded song files through MidiFileFactory and checks tick resolution, tempo, and
 * which text and lyric events are flagged as lyrics, line starts or line ends; bytes that are not
 * MIDI must give null.
 */
using System.IO;
using System.Linq;
using Seltavan.Midi;
using Xunit;

namespace Seltavan.Tests
{
    public class MidiTests
    {
        /// <summary>
        /// The stream is disposed when Read returns, so CreateMidiFile must have read all it needs
        /// by then.
        /// </summary>
        static IMidiFile Read(string name)
        {
            using var stream = File.OpenRead(Path.Combine(TestSupport.SongsFolder, name));
            return new MidiFileFactory().CreateMidiFile(stream);
        }

        [Fact]
        public void KarTextLyricsAndTheirLineFlags()
        {
            var file = Read("twinkle.kar");

            Assert.Equal(480, file.DeltaTicksPerQuarterNote);
            // 500000 microseconds per quarter note is 120 beats a minute (60000000 / 500000).
            Assert.Equal(500000, file.Events.SelectMany(t => t).OfType<TempoEvent>().Single().MicrosecondsPerQuarterNote);
            var texts = file.Events.SelectMany(t => t).OfType<TextEvent>().ToList();
            Assert.False(texts.Single(t => t.Text == "@LENGL").IsTextLyrics);
            Assert.False(texts.Single(t => t.Text == "Words").IsTextLyrics);
            var lyrics = texts.Where(t => t.IsTextLyrics).ToList();
            Assert.Equal(new[] { "\\Twin", "kle, ", "twin" }, lyrics.Take(3).Select(t => t.Text));
            // Every line start expected here begins with a backslash or slash and keeps that sign
            // in Text, while "kle, " is no line start.
            Assert.Equal(new[] { "\\Twin", "/How ", "\\Up ", "/Like " }, lyrics.Where(t => t.IsStartLine).Select(t => t.Text));
            // 960 ticks at 480 per quarter note is two quarter notes, one second at the 500000
            // microsecond tempo.
            Assert.Equal(960, lyrics[1].AbsoluteTime);
        }

        [Fact]
        public void LyricEventsEndTheirLines()
        {
            var lyrics = Read("rowyourboat.mid").Events.SelectMany(t => t).OfType<TextEvent>()
                .Where(t => t.MetaEventType == MetaEventType.Lyric).ToList();

            Assert.Equal(21, lyrics.Count);
            Assert.Equal(new[] { "boat\r", "stream\r", "dream\r" }, lyrics.Where(t => t.IsEndLine).Select(t => t.Text));
            Assert.DoesNotContain(lyrics, t => t.IsStartLine || t.IsTextLyrics);
        }

        [Fact]
        public void NoMidiFileGivesNull()
        {
            Assert.Null(new MidiFileFactory().CreateMidiFile(new MemoryStream(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 })));
        }
    }
}
