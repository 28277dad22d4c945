// Stand-in for an Android phone: one main thread with its loop, the launcher, the screen, what the
// phone tells its user (alerts, orientation, ads) and a person's touches.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Android
{
    public static class Phone
    {
        static readonly MainLoop Loop = new MainLoop();
        static readonly List<Activity> Activities = new List<Activity>();

        /// <summary>
        /// A line the phone shows its user as it happens.
        /// </summary>
        public static event Action<string> Notice;

        public static Activity CurrentActivity => Activities.LastOrDefault();

        /// <summary>
        /// The Forms application that the current activity shows.
        /// </summary>
        public static Xamarin.Forms.Application Application { get; internal set; }

        public static Page Page => Application?.MainPage is NavigationPage navigation ? navigation.CurrentPage : Application?.MainPage;

        public static List<AlertArguments> Alerts { get; } = new List<AlertArguments>();

        /// <summary>
        /// The native view shown for each element.
        /// </summary>
        public static ConditionalWeakTable<Element, Views.View> NativeViews { get; } = new ConditionalWeakTable<Element, Views.View>();

        internal static bool IsMainThread => Loop.IsCurrent;

        internal static void Tell(string line) => Notice?.Invoke(line);

        public static void Post(Action action, TimeSpan delay = default) => Loop.Post(action, delay);

        /// <summary>
        /// Runs on the main thread and waits for it; what it throws is thrown here.
        /// </summary>
        public static T Run<T>(Func<T> func)
        {
            if (IsMainThread) return func();
            var done = new TaskCompletionSource<T>();
            Post(() =>
            {
                try { done.SetResult(func()); }
                catch (Exception e) { done.SetException(e); }
            });
            return done.Task.GetAwaiter().GetResult();
        }

        public static void Run(Action action) => Run(() => { action(); return 0; });

        /// <summary>
        /// Closes what runs, then starts the app's activity marked MainLauncher.
        /// </summary>
        public static void Launch(Assembly app)
        {
            var launcher = app.GetTypes().Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            Run(() =>
            {
                foreach (var activity in Activities.ToList()) activity.Finish();
                Alerts.Clear();
                Start(launcher, null);
            });
        }

        internal static void Start(Type activityType, Activity from) => Post(() =>
        {
            var activity = (Activity)Activator.CreateInstance(activityType);
            Activities.Add(activity);
            activity.Launch();
            if (from?.GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true) from.Finish();
        });

        internal static void Finished(Activity activity)
        {
            Activities.Remove(activity);
            if (Activities.Count == 0)
            {
                Application = null;
                Tell("app closed");
            }
        }

        public static void Back() => Run(() => CurrentActivity?.OnBackPressed());

        public static void Tap(Element element) => Run(() =>
        {
            if (element is IButtonController button && ((VisualElement)element).IsEnabled) button.SendClicked();
        });

        public static void TapRow(ListView list, int index) => Run(() => list.NotifyRowTapped(index, null));

        public static void Answer(AlertArguments alert, bool accept) => Run(() =>
        {
            Alerts.Remove(alert);
            alert.SetResult(accept);
        });

        public static void Type(Entry entry, string text) => Run(() => entry.SetValueFromRenderer(Entry.TextProperty, text));

        public static void Slide(Slider slider, double value) => Run(() => slider.SetValueFromRenderer(Slider.ValueProperty, value));

        /// <summary>
        /// The elements a person sees, in order: hidden and fully faded ones are left out with
        /// what they hold.
        /// </summary>
        public static List<Element> Visible(Element root) => Run(() =>
        {
            var seen = new List<Element>();
            void Walk(Element element)
            {
                if (element is VisualElement visual && (!visual.IsVisible || visual.Opacity <= 0)) return;
                seen.Add(element);
                foreach (var child in element.LogicalChildren) Walk(child);
            }
            if (root != null) Walk(root);
            return seen;
        });

        /// <summary>
        /// A list's rows, each a cell made from its template.
        /// </summary>
        public static List<Cell> Rows(ListView list) => Run(() =>
            Enumerable.Range(0, list.TemplatedItems.Count).Select(i => list.TemplatedItems[i]).ToList());

        sealed class MainLoop : SynchronizationContext
        {
            readonly List<(long Due, long Order, Action Action)> _queue = new List<(long, long, Action)>();
            readonly Stopwatch _clock = Stopwatch.StartNew();
            readonly Thread _thread;
            long _order;

            public MainLoop()
            {
                _thread = new Thread(Run) { IsBackground = true, Name = "main" };
                _thread.Start();
            }

            public bool IsCurrent => Thread.CurrentThread == _thread;

            public void Post(Action action, TimeSpan delay)
            {
                lock (_queue)
                {
                    _queue.Add((_clock.ElapsedMilliseconds + (long)delay.TotalMilliseconds, _order++, action));
                    Monitor.PulseAll(_queue);
                }
            }

            public override void Post(SendOrPostCallback callback, object state) => Post(() => callback(state), TimeSpan.Zero);

            public override void Send(SendOrPostCallback callback, object state) => Phone.Run(() => callback(state));

            void Run()
            {
                SetSynchronizationContext(this);
                while (true)
                {
                    Action next;
                    lock (_queue)
                    {
                        while (true)
                        {
                            var first = _queue.OrderBy(e => e.Due).ThenBy(e => e.Order).FirstOrDefault();
                            var wait = first.Action == null ? Timeout.Infinite : first.Due - _clock.ElapsedMilliseconds;
                            if (first.Action != null && wait <= 0)
                            {
                                _queue.Remove(first);
                                next = first.Action;
                                break;
                            }

                            Monitor.Wait(_queue, (int)wait);
                        }
                    }

                    // A throwing action is told as a crash line and the loop goes on; on Android
                    // an uncaught exception on the main thread ends the app.
                    try { next(); }
                    catch (Exception e) { Tell($"crash: {e}"); }
                }
            }
        }
    }
}
