using System;
using System.Windows.Input;

namespace Seltavan.Forms.ViewModel.Model
{
    /// <summary>
    /// Playback control for one song: progress as time spans and a 0..1 fraction, with commands for
    /// play, pause and stop.
    /// </summary>
    public interface IPlayerModel
    {
        /// <summary>
        /// Occurs when [on play completed].
        /// </summary>
        event EventHandler OnPlayCompleted;

        /// <summary>
        /// Occurs when [on progress changed].
        /// </summary>
        event EventHandler<int> OnProgressChanged;

        /// <summary>
        /// Gets the current position time span.
        /// </summary>
        /// <value>
        /// The current position time span.
        /// </value>
        TimeSpan CurrentPositionTimeSpan { get; }

        /// <summary>
        /// Gets the maximum position time span.
        /// </summary>
        /// <value>
        /// The maximum position time span.
        /// </value>
        TimeSpan MaxPositionTimeSpan { get; }

        /// <summary>
        /// Gets or sets the current percent.
        /// </summary>
        /// <value>
        /// The current percent.
        /// </value>
        double CurrentPercent { get; set; }

        /// <summary>
        /// Gets the stop command.
        /// </summary>
        /// <value>
        /// The stop command.
        /// </value>
        ICommand StopCommand { get; }

        /// <summary>
        /// Gets the pause command.
        /// </summary>
        /// <value>
        /// The pause command.
        /// </value>
        ICommand PauseCommand { get; }

        /// <summary>
        /// Gets the play command.
        /// </summary>
        /// <value>
        /// The play command.
        /// </value>
        ICommand PlayCommand { get; }

        /// <summary>
        /// Loads the specified file path.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        void Load(string filePath);

        /// <summary>
        /// Stops this instance.
        /// </summary>
        void Stop();

        /// <summary>
        /// Pauses this instance.
        /// </summary>
        void Pause();
    }
}
