/*
 * Holds one line of karaoke lyrics as an ordered list of timed text events and splits that line
 * into a sung part and a still-to-sing part. AddWord builds the line and grows NormalText.
 * HighlightText or HighlightAllText later rebuild both strings from the whole word list, so the
 * two bound properties always show the line in word order.
 */
using System.Collections.Generic;
using System.Linq;
using Seltavan.Midi;
using Prism.Mvvm;

namespace Seltavan.Forms.ViewModel.Model
{
    public class LyricsLineModel : BindableBase
    {
        private string _highLightedText;
        private string _normalText;

        public List<TextEvent> Words { get; } = new List<TextEvent>();


        /// <summary>
        /// The line counts as closed only when its last added word carries the end-of-line flag; an
        /// empty line is never closed.
        /// </summary>
        public bool HasEndLine => Words.Any() && Words.Last().IsEndLine;

        public long InTime { get; set; }

        public string Text { get; set; }

        public string HighLightedText
        {
            get => _highLightedText;
            private set => SetProperty(ref _highLightedText, value);
        }

        public string NormalText
        {
            get => _normalText;
            private set => SetProperty(ref _normalText, value);
        }

        public void AddWord(TextEvent textEvent)
        {
            Words.Add(textEvent);
            // Only the unsung text grows here; HighLightedText stays as it was until a highlight
            // method runs. NormalText starts as null, and C# string concatenation treats null as
            // empty.
            NormalText += CleanLyricsString(textEvent.Text);
        }

        public void HighlightAllText()
        {
            HighLightedText = CleanLyricsString(string.Join("", Words.Select(x => x.Text)));
            NormalText = string.Empty;
        }

        public void HighlightText(int curTime)
        {
            // The factor 1000 puts curTime on the same scale as InTime, which MidiFileModel
            // computes as ticks times microseconds per tick; curTime 2500 becomes 2,500,000.
            var curInTime = curTime * 1000;
            // Both queries keep the list order, and a word whose InTime equals the current time
            // already counts as sung.
            var processedNodes = Words.Where(w => w.InTime <= curInTime).Select(w => w.Text);
            var pendingNodes = Words.Where(w => w.InTime > curInTime).Select(w => w.Text);

            HighLightedText = CleanLyricsString(string.Join("", processedNodes));
            NormalText = CleanLyricsString(string.Join("", pendingNodes));
        }

        /// <summary>
        /// Slashes, backslashes and line breaks are removed from displayed text.
        /// </summary>
        private static string CleanLyricsString(string text)
        {
            return text.Replace("/", "")
                .Replace("\\", "")
                .Replace("\r", "")
                .Replace("\n", "");
        }

        public override string ToString()
        {
            return Text;
        }
    }
}
