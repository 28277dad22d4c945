/*
 * Contract for supplying the built-in player backgrounds as a sequence.
 */
using System.Collections.Generic;

namespace Seltavan.Forms.Services
{
    public interface IDefaultBackgroundProvider
    {
        IEnumerable<PlayerBackground> GetDefaultBackgrounds();
    }
}
