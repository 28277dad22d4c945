/*
 * Exposes an attached CharacterSpacing value that switches a routed effect on and off for any
 * View. Setting the value through SetCharacterSpacing or XAML fires the change handler, which adds
 * the LabelCharacterSpacingEffect for nonzero spacing and removes it otherwise.
 */
using System.Linq;
using Xamarin.Forms;

namespace Seltavan.Forms.UI.Effects
{
    public static class CharacterSpacingEffect
    {
        public static readonly BindableProperty CharacterSpacingProperty =
            BindableProperty.CreateAttached(
                "CharacterSpacing",
                typeof(double),
                typeof(CharacterSpacingEffect),
                0.0,
                propertyChanged: OnCharacterSpacingChanged);

        private static void OnCharacterSpacingChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // Objects that are not Views have no Effects list, so they keep the stored value and
            // nothing else happens.
            var view = bindable as View;
            if (view == null)
            {
                return;
            }

            // Values within 0.01 of zero count as zero, so 0.005 removes the effect. A change from
            // 2 to 3 first drops the existing instance and then adds a fresh one, so no second
            // copy is stacked.
            if (System.Math.Abs((double)newValue) > 0.01)
            {
                view.Effects.Remove(view.Effects.FirstOrDefault(e => e is LabelCharacterSpacingEffect));
                view.Effects.Add(new LabelCharacterSpacingEffect());
            }
            else
            {
                var toRemove = view.Effects.FirstOrDefault(e => e is LabelCharacterSpacingEffect);
                if (toRemove != null)
                {
                    view.Effects.Remove(toRemove);
                }
            }
        }

        public static double GetCharacterSpacing(BindableObject view)
        {
            return (double)view.GetValue(CharacterSpacingProperty);
        }
        public static void SetCharacterSpacing(BindableObject view, double value)
        {
            view.SetValue(CharacterSpacingProperty, value);
        }
    }

    /// <summary>
    /// Platform-specific implementations are looked up by this resolution-group-and-name id when
    /// the effect is attached.
    /// </summary>
    class LabelCharacterSpacingEffect : RoutingEffect
    {
        public LabelCharacterSpacingEffect() : base("Seltavan.LabelCharacterSpacingEffect")
        {
        }
    }
}
