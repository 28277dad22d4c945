using Android.Widget;
using Seltavan.Forms.UI.Effects;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ExportEffect(typeof(Seltavan.Droid.Effects.LabelCharacterSpacingEffect), nameof(Seltavan.Droid.Effects.LabelCharacterSpacingEffect))]

namespace Seltavan.Droid.Effects
{
    /// <summary>
    /// CharacterSpacing is in thousandths of an em, Android's letter spacing in ems.
    /// </summary>
    public class LabelCharacterSpacingEffect : PlatformEffect
    {
        protected override void OnAttached()
        {
            if (Control is TextView textView)
                textView.LetterSpacing = (float)(CharacterSpacingEffect.GetCharacterSpacing(Element) / 1000);
        }

        protected override void OnDetached()
        {
        }
    }
}
