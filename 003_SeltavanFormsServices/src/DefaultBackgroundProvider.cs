/*
 * Builds the built-in set of player backgrounds from four JPEG resources embedded in this
 * assembly. Each image is wrapped in a PlayerBackground.
 */
using System.Collections.Generic;
using System.Reflection;

namespace Seltavan.Forms.Services
{
    public class DefaultBackgroundProvider : IDefaultBackgroundProvider
    {
        public IEnumerable<PlayerBackground> GetDefaultBackgrounds()
        {
            var assembly = typeof(DefaultBackgroundProvider).GetTypeInfo().Assembly;

            // Every call opens four new streams, and the caller must read and dispose them. A name
            // that is not embedded yields a null Image.
            return new List<PlayerBackground>
            {
                new PlayerBackground { Image = assembly.GetManifestResourceStream("Seltavan.Forms.Services.Images.bg.jpg") },
                new PlayerBackground { Image = assembly.GetManifestResourceStream("Seltavan.Forms.Services.Images.bg2.jpg") },
                new PlayerBackground { Image = assembly.GetManifestResourceStream("Seltavan.Forms.Services.Images.bg3.jpg") },
                new PlayerBackground { Image = assembly.GetManifestResourceStream("Seltavan.Forms.Services.Images.bg4.jpg") }
            };
        }
    }
}
