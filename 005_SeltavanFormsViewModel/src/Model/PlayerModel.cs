using Seltavan.Forms.Services;
using Prism.Mvvm;
using System;
using System.ComponentModel;
using System.Windows.Input;
using Xamarin.Forms;

namespace Seltavan.Forms.ViewModel.Model
{
    /// <summary>
    /// Wraps a media player and a 100 ms polling timer, exposing position in seconds and as a 0..1
    /// fraction for a seek bar.
    /// </summary>
    public class PlayerModel : BindableBase, IPlayerModel
    {
        private readonly IMediaPlayer _mediaPlayer;
        private readonly ITimer _timer;

        private double _currentPercent;
        private double _currentPosition;
        private double _maxPosition;
        private bool _isPlaying;

        /// <summary>
        /// Set by Load so its timer keeps running; Stop clears it.
        /// </summary>
        private bool _isTimerEnabled = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="PlayerModel"/> class.
        /// </summary>
        public PlayerModel(IMediaPlayer mediaPlayer, ITimer timer)
        {
            _mediaPlayer = mediaPlayer;
            _timer = timer;
            _mediaPlayer.Completion += MediaPlayer_Completion;
        }

        /// <summary>
        /// Gets or sets the current position.
        /// </summary>
        /// <value>
        /// The current position.
        /// </value>
        public double CurrentPosition
        {
            get => _currentPosition;
            set
            {
                SetProperty(ref _currentPosition, value);
                // The TimeSpan view is derived from this value, so bindings to it must be told it
                // changed too.
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(CurrentPositionTimeSpan)));
            }
        }

        /// <summary>
        /// Gets or sets the maximum position.
        /// </summary>
        /// <value>
        /// The maximum position.
        /// </value>
        public double MaxPosition
        {
            get => _maxPosition;
            set
            {
                SetProperty(ref _maxPosition, value);
                // Same as CurrentPosition: keeps the derived MaxPositionTimeSpan binding in step.
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(MaxPositionTimeSpan)));
            }
        }

        /// <summary>
        /// Occurs when [on play completed].
        /// </summary>
        public event EventHandler OnPlayCompleted;

        /// <summary>
        /// Occurs when [on progress changed].
        /// </summary>
        public event EventHandler<int> OnProgressChanged;

        /// <summary>
        /// Gets the current position time span.
        /// </summary>
        /// <value>
        /// The current position time span.
        /// </value>
        public TimeSpan CurrentPositionTimeSpan => TimeSpan.FromSeconds(CurrentPosition);

        /// <summary>
        /// Gets the maximum position time span.
        /// </summary>
        /// <value>
        /// The maximum position time span.
        /// </value>
        public TimeSpan MaxPositionTimeSpan => TimeSpan.FromSeconds(MaxPosition);

        /// <summary>
        /// Gets or sets the current percent.
        /// </summary>
        /// <value>
        /// The current percent.
        /// </value>
        public double CurrentPercent
        {
            get => _currentPercent;
            set
            {
                SetProperty(ref _currentPercent, value);
                // Every write seeks, including the writes made by GotoCurrentTime on each tick;
                // TrySeek's one-second threshold keeps those from seeking.
                TrySeek(_currentPercent);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is playing.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is playing; otherwise, <c>false</c>.
        /// </value>
        public bool IsPlaying
        {
            get => _isPlaying;
            set => SetProperty(ref _isPlaying, value);
        }

        /// <summary>
        /// Gets the stop command.
        /// </summary>
        /// <value>
        /// The stop command.
        /// </value>
        public ICommand StopCommand => new Command(Stop);

        /// <summary>
        /// Gets the pause command.
        /// </summary>
        /// <value>
        /// The pause command.
        /// </value>
        public ICommand PauseCommand => new Command(Pause);

        /// <summary>
        /// Gets the play command.
        /// </summary>
        /// <value>
        /// The play command.
        /// </value>
        public ICommand PlayCommand => new Command(Play);

        /// <summary>
        /// Loads the specified file path.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        public void Load(string filePath)
        {
            // Duration is read right after StartPlayer, so the player must report it by then; a
            // zero duration makes later percent values divide by zero.
            _mediaPlayer.StartPlayer(filePath);

            // Player reports milliseconds; e.g. 215000 ms becomes 215 seconds.
            MaxPosition = _mediaPlayer.Duration / 1000d;

            // The timer keeps calling TimerTick while it returns true, so it runs until Stop.
            _isTimerEnabled = true;
            _timer.StartTimer(TimeSpan.FromMilliseconds(100), TimerTick);

            _mediaPlayer.Play();
        }

        /// <summary>
        /// Stops this instance.
        /// </summary>
        public void Stop()
        {
            _mediaPlayer.Stop();
            // Takes effect on the next tick, when TimerTick returns false.
            _isTimerEnabled = false;
        }

        /// <summary>
        /// Pauses this instance.
        /// </summary>
        public void Pause()
        {
            _mediaPlayer.Pause();
        }

        private void MediaPlayer_Completion(object sender, EventArgs e)
        {
            OnPlayCompleted?.Invoke(this, EventArgs.Empty);
        }

        private void Play()
        {
            _mediaPlayer.Play();
        }

        /// <summary>
        /// Polls the player every tick, pushes position into the bindable properties and mirrors
        /// IsPlaying.
        /// </summary>
        private bool TimerTick()
        {
            var curTimeMs = _mediaPlayer.CurrentPosition;

            GotoCurrentTime(curTimeMs);

            IsPlaying = _mediaPlayer.IsPlaying;

            return _isTimerEnabled;
        }

        private void TrySeek(double currentPercent)
        {
            // Percent is a fraction, not 0..100: 0.5 of 215 seconds gives 107.5 seconds.
            var newPosition = currentPercent * MaxPosition;

            // Only moves more than one second away from the current position count as a user seek;
            // tick updates land within that and do not seek.
            if (Math.Abs(CurrentPosition - newPosition) > 1)
            {
                // Seconds back to the player's milliseconds, truncated.
                _mediaPlayer.SeekTo((int)(newPosition * 1000));
            }
        }

        /// <summary>
        /// Goes to current time.
        /// </summary>
        /// <param name="curTimeMs">The current time ms.</param>
        public void GotoCurrentTime(int curTimeMs)
        {
            // Must be set before CurrentPercent so TrySeek compares against the fresh position and
            // skips the seek.
            CurrentPosition = curTimeMs / 1000d;

            CurrentPercent = CurrentPosition / MaxPosition;

            OnProgressChanged?.Invoke(this, curTimeMs);
        }
    }
}
