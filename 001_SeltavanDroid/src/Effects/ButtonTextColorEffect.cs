/*
 * Gives a native Android button three text colors by state: the highlight color while it is
 * pressed and enabled, the Forms button's TextColor while it is only enabled, and the disabled
 * color otherwise. The highlight and disabled colors are read from the element through
 * TextColorEffect.
 */
using Android.Content.Res;
using Android.Widget;
using Seltavan.Forms.UI.Effects;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ResolutionGroupName("Seltavan")]
[assembly: Xamarin.Forms.ExportEffect(typeof(Seltavan.Droid.Effects.ButtonTextColorEffect), nameof(Seltavan.Droid.Effects.ButtonTextColorEffect))]

namespace Seltavan.Droid.Effects
{
    public class ButtonTextColorEffect : PlatformEffect
    {
        protected override void OnAttached()
        {
            var highlightColor = TextColorEffect.GetHighlightColor(Element);
            var disabledColor = TextColorEffect.GetDisabledColor(Element);

            // Returns without changes unless both the native control and the Forms element are
            // buttons.
            if (!(Control is Button button)) return;
            if (!(Element is Xamarin.Forms.Button formsButton)) return;

            // A ColorStateList uses the first state set that matches. The pressed-and-enabled set
            // must therefore come before enabled alone, and the empty set goes last as the
            // fallback for a disabled button.
            button.SetTextColor(new ColorStateList(new[]
                {
                    new[] {Android.Resource.Attribute.StatePressed, Android.Resource.Attribute.StateEnabled},
                    new[] {Android.Resource.Attribute.StateEnabled},
                    new int[0]
                },
                new[]
                {
                    (int) highlightColor.ToAndroid(),
                    (int) formsButton.TextColor.ToAndroid(),
                    (int) disabledColor.ToAndroid()
                }));
        }

        protected override void OnDetached()
        {
        }
    }
}
