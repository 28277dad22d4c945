// Stand-in for Android's views: plain views that hold what the app sets on them.
using Android.Content;
using Android.Content.Res;

namespace Android.Views
{
    public class View
    {
        public View(Context context)
        {
            Context = context;
        }

        public Context Context { get; }
    }

    public class ViewGroup : View
    {
        public ViewGroup(Context context) : base(context)
        {
        }
    }
}

namespace Android.Widget
{
    public class TextView : Views.View
    {
        public TextView(Context context) : base(context)
        {
        }

        /// <summary>
        /// In ems.
        /// </summary>
        public float LetterSpacing { get; set; }

        public ColorStateList TextColors { get; private set; }

        public void SetTextColor(ColorStateList colors) => TextColors = colors;
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context)
        {
        }
    }
}

namespace Android.Content.Res
{
    /// <summary>
    /// A colour for each set of view states; the first set that matches wins.
    /// </summary>
    public class ColorStateList
    {
        public ColorStateList(int[][] states, int[] colors)
        {
            States = states;
            Colors = colors;
        }

        public int[][] States { get; }

        public int[] Colors { get; }
    }
}

namespace Android.Graphics
{
    public struct Color
    {
        readonly int _argb;

        public Color(byte r, byte g, byte b, byte a)
        {
            _argb = (a << 24) | (r << 16) | (g << 8) | b;
        }

        public static explicit operator int(Color color) => color._argb;
    }
}
