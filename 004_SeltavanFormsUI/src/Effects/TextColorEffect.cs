/*
 * Provides two color values through static accessors. The disabled text color is only stored,
 * while changes to the highlight color add or remove a routed text-color effect. Only Button
 * instances react; setting HighlightColor on any other object just stores the value.
 */
using System.Linq;
using Xamarin.Forms;
using Color = Xamarin.Forms.Color;

namespace Seltavan.Forms.UI.Effects
{
    public static class TextColorEffect
    {
        /// <summary>
        /// Defaults to Gray and has no change handler, so setting it changes nothing by itself; a
        /// consumer has to read it back with GetDisabledColor.
        /// </summary>
        public static readonly BindableProperty DisabledColorProperty =
            BindableProperty.Create("DisabledColor", typeof(Color), typeof(TextColorEffect), Color.Gray);

        public static Color GetDisabledColor(BindableObject view)
        {
            return (Color)view.GetValue(DisabledColorProperty);
        }

        public static void SetDisabledColor(BindableObject view, Color value)
        {
            view.SetValue(DisabledColorProperty, value);
        }

        public static readonly BindableProperty HighlightColorProperty =
            BindableProperty.Create("HighlightColor", typeof(Color), typeof(TextColorEffect), default(Color), propertyChanged: OnHighlightColorChanged);

        public static Color GetHighlightColor(BindableObject view)
        {
            return (Color)view.GetValue(HighlightColorProperty);
        }
        public static void SetHighlightColor(BindableObject view, Color value)
        {
            view.SetValue(HighlightColorProperty, value);
        }

        static void OnHighlightColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is Button view)
            {
                // default(Color) acts as the off value. Any other color replaces an existing
                // ButtonTextColorEffect with a new one, and setting the value back to
                // default(Color) removes the effect.
                if ((Color)newValue != default(Color))
                {
                    view.Effects.Remove(view.Effects.FirstOrDefault(e => e is ButtonTextColorEffect));
                    view.Effects.Add(new ButtonTextColorEffect());
                }
                else
                {
                    var toRemove = view.Effects.FirstOrDefault(e => e is ButtonTextColorEffect);
                    if (toRemove != null)
                    {
                        view.Effects.Remove(toRemove);
                    }
                }
            }
        }
    }

    /// <summary>
    /// The platform implementation is found through the id passed to the RoutingEffect base
    /// constructor.
    /// </summary>
    class ButtonTextColorEffect : RoutingEffect
    {
        public ButtonTextColorEffect() : base("Seltavan.ButtonTextColorEffect")
        {
        }
    }
}
