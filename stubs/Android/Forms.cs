// Stand-in for the Xamarin.Forms Android platform: Forms.Init and an activity that shows the
// application's pages and does for them what renderers do, on the phone's main thread.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Xamarin.Forms.Internals;
using AView = Android.Views.View;

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static void Init(Context activity, Bundle bundle)
        {
            Device.PlatformServices = new Platform.Android.PlatformServices();
            Color.SetAccent(Color.FromHex("#FF33B5E5"));
            DependencyService.Register<ISystemResourcesProvider, Platform.Android.SystemResourcesProvider>();
            Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
        }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target)
        {
        }
    }

    public static class FormsMaterial
    {
        /// <summary>
        /// There are no Material renderers to register here.
        /// </summary>
        public static void Init(Context context, Bundle bundle)
        {
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : global::Android.Support.V7.App.AppCompatActivity
    {
        static readonly object AlertSubscriber = new object();

        /// <summary>
        /// Only stored here; Xamarin.Forms uses these resource ids for the tab and toolbar layouts
        /// it inflates.
        /// </summary>
        public static int TabLayoutResource { get; set; }

        public static int ToolbarResource { get; set; }

        Application _application;

        protected void LoadApplication(Application application)
        {
            _application = application;
            global::Android.Phone.Application = application;
            MessagingCenter.Unsubscribe<Page, AlertArguments>(AlertSubscriber, "Xamarin.SendAlert");
            // Alerts go to Phone.Alerts and a notice line instead of an Android dialog, and stay
            // open until Phone.Answer sets their result.
            MessagingCenter.Subscribe<Page, AlertArguments>(AlertSubscriber, "Xamarin.SendAlert", (page, alert) =>
            {
                global::Android.Phone.Alerts.Add(alert);
                global::Android.Phone.Tell($"alert: {alert.Title} {alert.Message} [{alert.Cancel}]");
            });
            application.PropertyChanging += (s, e) =>
            {
                if (e.PropertyName == nameof(Application.MainPage)) application.MainPage?.SendDisappearing();
            };
            application.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == nameof(Application.MainPage)) Show(application.MainPage);
            };
            Show(application.MainPage);
        }

        public override void OnBackPressed()
        {
            if (_application?.MainPage?.SendBackButtonPressed() == true) return;
            base.OnBackPressed();
        }

        void Show(Page page)
        {
            if (page == null) return;
            Render(page);
            page.SendAppearing();
            if (!(page is NavigationPage navigation)) return;
            navigation.Pushed += (s, e) =>
            {
                var stack = navigation.Navigation.NavigationStack;
                if (stack.Count > 1) stack[stack.Count - 2].SendDisappearing();
                Render(e.Page);
                e.Page.SendAppearing();
            };
            navigation.Popped += (s, e) =>
            {
                e.Page.SendDisappearing();
                navigation.CurrentPage.SendAppearing();
            };
        }

        void Render(Page page)
        {
            Render((Element)page);
            foreach (var element in page.Descendants()) Render(element);
            page.DescendantAdded += (s, e) => Render(e.Element);
        }

        /// <summary>
        /// What a renderer does for an element: marks it as shown, creates its exported renderer,
        /// and gives its effects a native view.
        /// </summary>
        void Render(Element element)
        {
            if (!(element is VisualElement visual) || visual.IsPlatformEnabled) return;
            visual.IsPlatformEnabled = true;
            var rendererType = Registrar.Registered.GetHandlerTypeForObject(element);
            if (rendererType != null)
            {
                var renderer = (IVisualElementRenderer)Activator.CreateInstance(rendererType, this);
                renderer.SetElement(visual);
                element.EffectControlProvider = renderer;
                global::Android.Phone.NativeViews.Add(element, renderer.View);
            }
            else
            {
                // Without an exported renderer a bare native view stands in; Xamarin.Forms would
                // use its built-in renderer for the element.
                var view = element is Button ? new global::Android.Widget.Button(this)
                    : element is Label ? new global::Android.Widget.TextView(this) : new AView(this);
                global::Android.Phone.NativeViews.Add(element, view);
                element.EffectControlProvider = new NativeView(view);
            }
        }

        sealed class NativeView : IEffectControlProvider
        {
            readonly AView _view;

            public NativeView(AView view)
            {
                _view = view;
            }

            public void RegisterEffect(Effect effect) => (effect as PlatformEffect)?.Attach(_view);
        }
    }

    public abstract class PlatformEffect : PlatformEffect<global::Android.Views.ViewGroup, AView>
    {
        // Container and Control have internal setters in Xamarin.Forms.
        internal void Attach(AView control)
        {
            var type = typeof(PlatformEffect<global::Android.Views.ViewGroup, AView>);
            type.GetProperty(nameof(Control)).SetValue(this, control);
            type.GetProperty(nameof(Container)).SetValue(this, new global::Android.Views.ViewGroup(control.Context));
        }
    }

    public interface IVisualElementRenderer : IEffectControlProvider
    {
        AView View { get; }

        void SetElement(VisualElement element);
    }

    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement)
        {
            OldElement = oldElement;
            NewElement = newElement;
        }

        public TElement OldElement { get; }

        public TElement NewElement { get; }
    }

    public class ViewRenderer<TView, TNativeView> : IVisualElementRenderer where TView : View where TNativeView : AView
    {
        /// <summary>
        /// The context is ignored here; Xamarin.Forms renderers keep it to create their native
        /// views.
        /// </summary>
        public ViewRenderer(Context context)
        {
        }

        public TView Element { get; private set; }

        public TNativeView Control { get; private set; }

        public AView View => Control;

        public void SetElement(VisualElement element)
        {
            var old = Element;
            Element = (TView)element;
            OnElementChanged(new ElementChangedEventArgs<TView>(old, Element));
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<TView> e)
        {
        }

        protected void SetNativeControl(TNativeView control) => Control = control;

        public void RegisterEffect(Effect effect) => (effect as PlatformEffect)?.Attach(Control);
    }

    public static class ColorExtensions
    {
        public static global::Android.Graphics.Color ToAndroid(this Color color) => new global::Android.Graphics.Color(
            (byte)(255 * color.R), (byte)(255 * color.G), (byte)(255 * color.B), (byte)(255 * color.A));
    }

    class SystemResourcesProvider : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    /// <summary>
    /// Device services on the phone's main thread and clock.
    /// </summary>
    class PlatformServices : IPlatformServices
    {
        public bool IsInvokeRequired => !global::Android.Phone.IsMainThread;

        public string RuntimePlatform => Device.Android;

        /// <summary>
        /// Always Light here; Xamarin.Forms on Android reads the system's night mode.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => global::Android.Phone.Post(action);

        public Ticker CreateTicker() => new MainThreadTicker();

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input)
        {
            using (var md5 = MD5.Create())
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));
        }

        // Android's sizes in sp.
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 14;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                case NamedSize.Body: return 16;
                case NamedSize.Caption: return 12;
                case NamedSize.Header: return 96;
                case NamedSize.Title: return 24;
                case NamedSize.Subtitle: return 16;
                default: return 14;
            }
        }

        // The members below are asked for by the interface; no page of the app reaches them (there is no
        // layout pass, no platform colour by name and no image from a URI).
        public Color GetNamedColor(string name) => Color.Default;

        public void StartTimer(TimeSpan interval, Func<bool> callback) =>
            global::Android.Phone.Post(() =>
            {
                if (callback()) StartTimer(interval, callback);
            }, interval);

        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest();

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();

        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();

        public void OpenUriAction(Uri uri) => throw new NotSupportedException();

        public void QuitApplication() => global::Android.Phone.CurrentActivity?.Finish();
    }

    /// <summary>
    /// Animation frames every 16 ms on the main thread.
    /// </summary>
    class MainThreadTicker : Ticker
    {
        int _run;

        protected override void EnableTimer()
        {
            var run = ++_run;
            void Frame() => global::Android.Phone.Post(() =>
            {
                if (run != _run) return;
                SendSignals();
                Frame();
            }, TimeSpan.FromMilliseconds(16));
            Frame();
        }

        protected override void DisableTimer() => _run++;
    }
}
