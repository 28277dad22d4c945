// The start here: launches the app's MainLauncher activity on the stand-in phone (stubs/Android)
// and makes the phone's screen a text screen, one command a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android;
using Seltavan.Droid;
using Seltavan.Forms.UI.CustomControls;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

const string Help = "commands: look, tap N, type N TEXT, slide N VALUE, back, quit";
var output = new object();
var targets = new List<object>();
var colorNames = typeof(Color).GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(Color))
    .GroupBy(f => (Color)f.GetValue(null)).ToDictionary(g => g.Key, g => g.First().Name);

Phone.Notice += line => { lock (output) Console.WriteLine("! " + line); };
Phone.Launch(typeof(MainActivity).Assembly);
SpinWait.SpinUntil(() => Phone.Run(() => Phone.Page) != null, 10000);
Console.WriteLine(Help);
Show();

string input;
while ((input = Console.ReadLine()) != null)
{
    var words = input.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) continue;
    try
    {
        switch (words[0])
        {
            case "quit": return;
            case "look": break;
            case "back": Phone.Back(); break;
            case "tap": Tap(Target(words[1])); break;
            case "type": Phone.Type((Entry)Target(words[1]), words.Length > 2 ? words[2] : ""); break;
            case "slide": Phone.Slide((Slider)Target(words[1]), double.Parse(words[2], CultureInfo.InvariantCulture)); break;
            default: throw new FormatException();
        }
    }
    catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentOutOfRangeException || e is InvalidCastException)
    {
        Console.WriteLine("? " + Help);
        continue;
    }

    Thread.Sleep(500);
    Show();
}

object Target(string number) => targets[int.Parse(number) - 1];

void Tap(object target)
{
    switch (target)
    {
        case ValueTuple<ListView, int> row: Phone.TapRow(row.Item1, row.Item2); break;
        case ValueTuple<AlertArguments, bool> answer: Phone.Answer(answer.Item1, answer.Item2); break;
        case Element element: Phone.Tap(element); break;
    }
}

void Show()
{
    var lines = Phone.Run(Screen);
    lock (output) lines.ForEach(Console.WriteLine);
}

List<string> Screen()
{
    targets.Clear();
    var lines = new List<string>();
    var page = Phone.Page;
    if (page == null) return new List<string> { "(the app is closed)" };
    void Touchable(object target, string text)
    {
        targets.Add(target);
        lines.Add($"{targets.Count,2} {text}");
    }

    lines.Add($"== {page.GetType().Name} {page.Title}");
    foreach (var alert in Phone.Alerts)
    {
        lines.Add($"   alert: {alert.Title} {alert.Message}");
        if (alert.Accept != null) Touchable((alert, true), $"[{alert.Accept}]");
        Touchable((alert, false), $"[{alert.Cancel}]");
    }

    foreach (var element in Phone.Visible(page))
    {
        switch (element)
        {
            case Entry entry: Touchable(entry, $"entry \"{entry.Placeholder}\": {entry.Text}"); break;
            case Button button: Touchable(button, $"button {Glyphs(button.Text)} ({ColorName(button.TextColor)})"); break;
            case ImageButton imageButton: Touchable(imageButton, $"image button {Picture(imageButton.Source)}"); break;
            case Slider slider: Touchable(slider, $"slider {slider.Value:0.00}"); break;
            case Label label: lines.Add($"   label {label.FontSize}: {LabelText(label)}"); break;
            case Image image: lines.Add($"   image {Picture(image.Source)}"); break;
            case ActivityIndicator _: lines.Add("   busy..."); break;
            case AdBanner _: lines.Add("   [ad banner]"); break;
            case ListView list:
                var rows = Phone.Rows(list);
                for (var i = 0; i < rows.Count; i++)
                    Touchable((list, i), "row: " + string.Join(" | ", Phone.Visible(((ViewCell)rows[i]).View).OfType<Label>().Select(LabelText)));
                break;
        }
    }

    return lines;
}

string LabelText(Label label) => label.FormattedText == null
    ? Glyphs(label.Text)
    : string.Concat(label.FormattedText.Spans.Where(s => !string.IsNullOrEmpty(s.Text)).Select(s => $"[{ColorName(s.TextColor)}]{s.Text}"));

string Glyphs(string text) => string.Concat((text ?? "").Select(c => c >= '\uE000' && c <= '\uF8FF' ? $"\\u{(int)c:X4}" : c.ToString()));

string ColorName(Color color) => colorNames.TryGetValue(color, out var name) ? name : color.ToHex();

string Picture(ImageSource source) => source is FileImageSource file ? file.File : source == null ? "(none)" : "(picture)";
