/*
 * Contract for starting a timer that calls a bool-returning callback per interval.
 */
using System;

namespace Seltavan.Forms.Services
{
    public interface ITimer
    {
        void StartTimer(TimeSpan interval, Func<bool> callback);
    }
}
