/*
 * Implements ITimer with Device.StartTimer, which repeats while the callback returns true.
 */
using System;
using Xamarin.Forms;

namespace Seltavan.Forms.Services
{
    public class Timer : ITimer
    {
        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Device.StartTimer(interval, callback);
        }
    }
}
