/*
 * Stores two user preferences in the cross-platform settings store: the lyrics font size and a
 * player background image. The image is kept as a Base64 string. Every get and set reads or writes
 * the store directly, with no cached copy.
 */
using System;
using Plugin.Settings;
using Plugin.Settings.Abstractions;

namespace Seltavan.Forms.Services
{
    public class AppSettings : IAppSettings
    {
        private const string LyricsFontSizeKey = "lyricsFontSize";
        private const string PlayerBackgroundImageKey = "playerBackgroundImage";

        private static ISettings CurrentAppSettings => CrossSettings.Current;

        public double LyricsFontSize
        {
            // Returns 22.0 until a value has been saved.
            get => CurrentAppSettings.GetValueOrDefault(LyricsFontSizeKey, defaultValue: 22.0);
            set => CurrentAppSettings.AddOrUpdateValue(LyricsFontSizeKey, value);
        }

        public byte[] PlayerBackgroundImage
        {
            get 
            {
                // Gives null when the key is absent, so no image becomes null rather than an
                // exception.
                var base64String = CurrentAppSettings.GetValueOrDefault(PlayerBackgroundImageKey, defaultValue: (string)null);
                if (base64String != null)
                {
                    return Convert.FromBase64String(base64String);
                }

                return null;
            }
            set
            {
                // A null or empty array removes the key, so the getter then returns null rather
                // than an empty array.
                if (value != null && value.Length > 0)
                {
                    CurrentAppSettings.AddOrUpdateValue(PlayerBackgroundImageKey, Convert.ToBase64String(value));
                }
                else
                {
                    CurrentAppSettings.Remove(PlayerBackgroundImageKey);
                }
            }
        }
    }
}
