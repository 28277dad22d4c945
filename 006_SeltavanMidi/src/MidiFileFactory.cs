/*
 * Parses a stream with NAudio, with strict checking off, and builds a MidiFile whose tracks hold
 * new TextEvent and TempoEvent objects with their absolute tick times. Tracks keep their order and
 * their events' order, and a track with neither kind still gives an empty list, so track indexes
 * match the file. A FormatException or EndOfStreamException from NAudio gives null, and any other
 * exception reaches the caller.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Seltavan.Midi
{
    /// <summary>
    /// Reads the file with NAudio and keeps its text and tempo events.
    /// </summary>
    public class MidiFileFactory : IMidiFileFactory
    {
        public IMidiFile CreateMidiFile(Stream stream)
        {
            NAudio.Midi.MidiFile file;
            try
            {
                file = new NAudio.Midi.MidiFile(stream, false);
            }
            catch (Exception e) when (e is FormatException || e is EndOfStreamException)
            {
                return null;
            }

            var events = new MidiEventCollection();
            foreach (var track in file.Events)
            {
                var list = new List<MidiEvent>();
                foreach (var midiEvent in track)
                {
                    if (midiEvent is NAudio.Midi.TextEvent text)
                        list.Add(new TextEvent(text.Text, (MetaEventType)text.MetaEventType, text.AbsoluteTime));
                    else if (midiEvent is NAudio.Midi.TempoEvent tempo)
                        list.Add(new TempoEvent(tempo.MicrosecondsPerQuarterNote, tempo.AbsoluteTime));
                }

                events.Add(list);
            }

            return new MidiFile(events, file.DeltaTicksPerQuarterNote);
        }
    }
}
