using System.Collections.Generic;
using Seltavan.Midi;

namespace Seltavan.Forms.ViewModel.Model
{
    /// <summary>
    /// Parsed contents of a MIDI file: timing resolution, tempo changes and lyric text events.
    /// Values are meaningful only after LoadFile.
    /// </summary>
    public interface IMidiFileModel
    {
        /// <summary>
        /// Gets the delta ticks per quarter note.
        /// </summary>
        /// <value>
        /// The delta ticks per quarter note.
        /// </value>
        int DeltaTicksPerQuarterNote { get; }

        /// <summary>
        /// Gets the tempos.
        /// </summary>
        /// <value>
        /// The tempos.
        /// </value>
        List<TempoEvent> Tempos { get; }

        /// <summary>
        /// Gets the midi lyrics.
        /// </summary>
        /// <value>
        /// The midi lyrics.
        /// </value>
        List<TextEvent> MidiLyrics { get; }

        /// <summary>
        /// Gets the microseconds per delta ticks.
        /// </summary>
        /// <value>
        /// The microseconds per delta ticks.
        /// </value>
        int MicrosecondsPerDeltaTicks { get; }

        /// <summary>
        /// Gets the microseconds per quarter note.
        /// </summary>
        /// <value>
        /// The microseconds per quarter note.
        /// </value>
        int MicrosecondsPerQuarterNote { get; }

        /// <summary>
        /// Loads the file.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        void LoadFile(string filePath);
    }
}
