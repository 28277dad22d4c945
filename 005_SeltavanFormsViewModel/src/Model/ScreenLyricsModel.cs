using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Seltavan.Midi;

namespace Seltavan.Forms.ViewModel.Model
{
    /// <summary>
    /// Holds all lyric lines of a song and picks the two on screen: the current line plus its
    /// neighbour, placed by even or odd index so lines keep a fixed slot.
    /// </summary>
    public class ScreenLyricsModel : ObservableCollection<LyricsLineModel>, IScreenLyricsModel
    {
        private readonly IMidiFileModel _midiFileModel;

        private LyricsLineModel _bottomLineModel;

        private LyricsLineModel _currentLineModel;

        private LyricsLineModel _topLineModel;

        /// <summary>
        /// Initializes a new instance of the <see cref="ScreenLyricsModel" /> class.
        /// </summary>
        public ScreenLyricsModel(IMidiFileModel midiFileModel)
        {
            _midiFileModel = midiFileModel;
        }

        /// <summary>
        ///     Gets or sets the top line model.
        /// </summary>
        /// <value>
        ///     The top line model.
        /// </value>
        public LyricsLineModel TopLineModel
        {
            get => _topLineModel;
            set
            {
                if (value == _topLineModel)
                {
                    return;
                }

                _topLineModel = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(TopLineModel)));
            }
        }

        /// <summary>
        ///     Gets or sets the bottom line model.
        /// </summary>
        /// <value>
        ///     The bottom line model.
        /// </value>
        public LyricsLineModel BottomLineModel
        {
            get => _bottomLineModel;
            set
            {
                if (value == _bottomLineModel)
                {
                    return;
                }

                _bottomLineModel = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(BottomLineModel)));
            }
        }

        /// <summary>
        ///     Gets or sets the current line model.
        /// </summary>
        /// <value>
        ///     The current line model.
        /// </value>
        public LyricsLineModel CurrentLineModel
        {
            get => _currentLineModel;
            set
            {
                if (value == _currentLineModel)
                {
                    return;
                }

                _currentLineModel = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(CurrentLineModel)));
            }
        }

        /// <summary>
        ///     Sets the current time.
        /// </summary>
        /// <param name="curTimeMs">The current time ms.</param>
        public void SetCurrentTime(int curTimeMs)
        {
            foreach (var item in Items)
            {
                item.HighlightText(curTimeMs);
            }

            // Before the first line starts, the first line is shown. The seconds-to-ticks scale
            // assumes InTime is in units 1000 times finer than curTimeMs.
            CurrentLineModel = Items.LastOrDefault(x => x.InTime <= curTimeMs * 1000) ?? Items.FirstOrDefault();

            var idxCurrent = Items.IndexOf(CurrentLineModel);

            // Even-indexed lines always sit on top and odd ones at the bottom, so a line does not
            // jump between slots as playback advances.
            if (idxCurrent % 2 == 0)
            {
                TopLineModel = CurrentLineModel;
                BottomLineModel = Items.ElementAtOrDefault(idxCurrent + 1);
            }
            else
            {
                BottomLineModel = CurrentLineModel;
                // The upcoming line takes the top slot while the bottom one is sung; at the last
                // line this is null.
                TopLineModel = Items.ElementAtOrDefault(idxCurrent + 1); 
            }
        }

        /// <summary>
        /// Loads the midi file.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        public void LoadMidiFile(string filePath)
        {
            _midiFileModel.LoadFile(filePath);

            // A second file replaces the lines of the first.
            Clear();
            LoadLines();
        }

        private void LoadLines()
        {
            foreach (var midiLyric in _midiFileModel.MidiLyrics)
            {
                // A new line starts on an explicit start marker, on the first lyric, or after a
                // line that has ended.
                if (midiLyric.IsStartLine ||
                    !this.Any() ||
                    Items.Last().HasEndLine)
                {
                    Items.Add(
                        new LyricsLineModel
                        {
                            InTime = midiLyric.InTime
                        });
                }

                Items.Last().AddWord(midiLyric);
            }
        }
    }
}
