/*
 * Loads a MIDI file through the injected file manager and factory, then collects its tempo events
 * and its timed text events into lists. Each LoadFile call clears the lists first, so the model
 * reflects one file at a time. Tempos must be read before the text passes, because every event's
 * InTime is computed from the first tempo found.
 */
using System.Collections.Generic;
using System.Linq;
using Seltavan.Business;
using Seltavan.Midi;

namespace Seltavan.Forms.ViewModel.Model
{
    public class MidiFileModel : IMidiFileModel
    {
        private readonly IFileManager _fileManager;
        private readonly IMidiFileFactory _midiFileFactory;

        private IMidiFile _midiFile;

        public MidiFileModel(IFileManager fileManager, IMidiFileFactory midiFileFactory)
        {
            _fileManager = fileManager;
            _midiFileFactory = midiFileFactory;
        }

        public int DeltaTicksPerQuarterNote { get; set; }

        public MidiEventCollection Events { get; set; }

        public List<TextEvent> Texts { get; } = new List<TextEvent>();

        public List<TextEvent> Lyrics { get; } = new List<TextEvent>();

        /// <summary>
        /// Real lyric meta events are preferred; general text events serve as lyrics only when the
        /// file has no lyric events.
        /// </summary>
        public List<TextEvent> MidiLyrics => Lyrics.Any() ? Lyrics : Texts;

        public List<TempoEvent> Tempos { get; } = new List<TempoEvent>();

        /// <summary>
        /// With no tempo event, the MIDI default of 500000 microseconds per quarter note (120 BPM)
        /// applies.
        /// </summary>
        public int MicrosecondsPerQuarterNote => Tempos.Any() ? Tempos.First().MicrosecondsPerQuarterNote : 500000;

        /// <summary>
        /// Integer division truncates: 500000 / 480 ticks gives 1041, not 1041.67. A non-positive
        /// resolution yields 0 instead of dividing by zero.
        /// </summary>
        public int MicrosecondsPerDeltaTicks => DeltaTicksPerQuarterNote <= 0
            ? 0
            : MicrosecondsPerQuarterNote / DeltaTicksPerQuarterNote;

        public void LoadFile(string filePath)
        {
            Tempos.Clear();
            Texts.Clear();
            Lyrics.Clear();

            using (var stream = _fileManager.OpenFile(filePath))
            {
                _midiFile = _midiFileFactory.CreateMidiFile(stream);
            }

            // A null result leaves the cleared lists empty, while Events and
            // DeltaTicksPerQuarterNote keep their values from the previous file.
            if (_midiFile == null)
                return;

            Events = _midiFile.Events;
            DeltaTicksPerQuarterNote = _midiFile.DeltaTicksPerQuarterNote;
            InitializeEvents();
        }

        private void InitializeEvents()
        {
            if (Events == null)
                return;

            // Tempos load first so that MicrosecondsPerDeltaTicks is known when the text passes
            // set InTime.
            LoadTempos();
            LoadTexts();
            LoadLyrics();
        }

        private void LoadTexts()
        {
            // currentTime is shared across all tracks, so an event earlier than the last accepted
            // one, even in a later track, is dropped and the list stays in time order.
            long currentTime = 0;
            foreach (var list in Events)
            {
                foreach (var midiEvent in list)
                {
                    var textEvent = midiEvent as TextEvent;
                    if (textEvent?.IsTextLyrics != true || textEvent.AbsoluteTime < currentTime) continue;
                    // For example, tick 960 at 1041 µs per tick gives an InTime of 999,360 µs.
                    textEvent.InTime = textEvent.AbsoluteTime * MicrosecondsPerDeltaTicks;
                    Texts.Add(textEvent);
                    currentTime = textEvent.AbsoluteTime;
                }
            }
        }

        private void LoadLyrics()
        {
            long currentTime = 0;
            foreach (var list in Events)
            {
                foreach (var midiEvent in list)
                {
                    var textEvent = midiEvent as TextEvent;
                    // The same time-ordered filter as LoadTexts, but it keeps only lyric meta
                    // events.
                    if (textEvent?.MetaEventType != MetaEventType.Lyric || textEvent.AbsoluteTime < currentTime)
                        continue;
                    textEvent.InTime = textEvent.AbsoluteTime * MicrosecondsPerDeltaTicks;
                    Lyrics.Add(textEvent);
                    currentTime = textEvent.AbsoluteTime;
                }
            }
        }

        private void LoadTempos()
        {
            foreach (var list in Events)
            {
                foreach (var midiEvent in list)
                {
                    if (midiEvent is TempoEvent tempoEvent) Tempos.Add(tempoEvent);
                }
            }
        }
    }
}
