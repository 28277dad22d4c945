// Stand-in for Android's MediaPlayer: no sound. Prepare reads the song's length from its MIDI file
// and a clock runs while it is started; Completion comes on the main thread at the end.
using System;
using System.Diagnostics;
using System.Linq;
using NAudio.Midi;

namespace Android.Media
{
    public class MediaPlayer
    {
        readonly Stopwatch _clock = new Stopwatch();
        string _path;
        int _position;
        int _ending;

        public event EventHandler Completion;

        public bool IsPlaying => _clock.IsRunning;

        public int Duration { get; private set; }

        public int CurrentPosition => (int)Math.Min(Duration, _position + _clock.ElapsedMilliseconds);

        public void Reset()
        {
            Pause();
            _path = null;
            _position = Duration = 0;
        }

        public void SetDataSource(string path) => _path = path;

        public void Prepare() => Duration = SongLength(new MidiFile(_path, false));

        /// <summary>
        /// No state is checked here, so Start before Prepare completes at once; Android's
        /// MediaPlayer throws IllegalStateException for calls in a wrong state.
        /// </summary>
        public void Start()
        {
            if (IsPlaying) return;
            _clock.Restart();
            EndAfter(Duration - _position);
        }

        public void Pause()
        {
            if (!IsPlaying) return;
            _position = CurrentPosition;
            _clock.Reset();
            _ending++;
        }

        /// <summary>
        /// Stop only pauses here and keeps the position; on Android a stopped player must be
        /// prepared again before Start.
        /// </summary>
        public void Stop() => Pause();

        public void SeekTo(int position)
        {
            _position = Math.Max(0, Math.Min(Duration, position));
            if (!IsPlaying) return;
            _clock.Restart();
            EndAfter(Duration - _position);
        }

        void EndAfter(int milliseconds)
        {
            var ending = ++_ending;
            Phone.Post(() =>
            {
                if (ending != _ending || !IsPlaying) return;
                Pause();
                Completion?.Invoke(this, EventArgs.Empty);
            }, TimeSpan.FromMilliseconds(milliseconds));
        }

        /// <summary>
        /// The time of the last event, in ms, through the tempo map.
        /// </summary>
        static int SongLength(MidiFile file)
        {
            var events = file.Events.SelectMany(track => track).ToList();
            var end = events.Max(e => e.AbsoluteTime);
            double microseconds = 0;
            long tick = 0;
            var tempo = 500000;
            foreach (var change in events.OfType<TempoEvent>().Where(t => t.AbsoluteTime < end).OrderBy(t => t.AbsoluteTime))
            {
                microseconds += (change.AbsoluteTime - tick) * (double)tempo / file.DeltaTicksPerQuarterNote;
                tick = change.AbsoluteTime;
                tempo = change.MicrosecondsPerQuarterNote;
            }

            microseconds += (end - tick) * (double)tempo / file.DeltaTicksPerQuarterNote;
            return (int)(microseconds / 1000);
        }
    }
}
