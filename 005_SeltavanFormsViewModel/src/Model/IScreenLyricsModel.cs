namespace Seltavan.Forms.ViewModel.Model
{
    /// <summary>
    /// Screen lyrics model interface
    /// </summary>
    public interface IScreenLyricsModel
    {
        /// <summary>
        /// Gets or sets the current line model.
        /// </summary>
        /// <value>
        /// The current line model.
        /// </value>
        LyricsLineModel CurrentLineModel { get; set; }

        /// <summary>
        /// Sets the current time.
        /// </summary>
        /// <param name="curTimeMs">The current time ms.</param>
        void SetCurrentTime(int curTimeMs);

        /// <summary>
        /// Loads the midi file.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        void LoadMidiFile(string filePath);
    }
}
