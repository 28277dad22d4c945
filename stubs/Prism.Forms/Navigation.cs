// Stand-in for the Prism.Forms package, which is not served: page navigation. "NavigationPage/X"
// makes the main page a NavigationPage holding X, a plain name pushes onto it; each page gets its
// registered view model as BindingContext, and the view models hear of it as Prism tells them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Prism.Ioc;
using Xamarin.Forms;

namespace Prism.Navigation
{
    public enum NavigationMode
    {
        Back,
        New
    }

    public interface INavigationParameters : IEnumerable<KeyValuePair<string, object>>
    {
        /// <summary>
        /// Null when the key is missing.
        /// </summary>
        object this[string key] { get; }

        void Add(string key, object value);
    }

    public class NavigationParameters : INavigationParameters
    {
        readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public object this[string key] => _values.TryGetValue(key, out var value) ? value : null;

        /// <summary>
        /// A second Add under the same key replaces the value here, whereas Prism's
        /// NavigationParameters keeps every added pair and its indexer gives the first.
        /// </summary>
        public void Add(string key, object value) => _values[key] = value;

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator() => _values.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public static class INavigationParametersExtensions
    {
        internal const string NavigationModeKey = "__NavigationMode";

        public static NavigationMode GetNavigationMode(this INavigationParameters parameters) =>
            parameters[NavigationModeKey] is NavigationMode mode
                ? mode
                : throw new ArgumentException("The parameters hold no navigation mode.", nameof(parameters));

        internal static INavigationParameters With(this INavigationParameters parameters, NavigationMode mode)
        {
            var result = new NavigationParameters();
            foreach (var pair in parameters ?? new NavigationParameters()) result.Add(pair.Key, pair.Value);
            result.Add(NavigationModeKey, mode);
            return result;
        }
    }

    public interface INavigatingAware
    {
        void OnNavigatingTo(INavigationParameters parameters);
    }

    public interface INavigationAware
    {
        void OnNavigatedFrom(INavigationParameters parameters);
        void OnNavigatedTo(INavigationParameters parameters);
    }

    public interface IDestructible
    {
        void Destroy();
    }

    public interface INavigationResult
    {
        bool Success { get; }
        Exception Exception { get; }
    }

    public class NavigationResult : INavigationResult
    {
        public bool Success { get; set; }
        public Exception Exception { get; set; }
    }

    public interface INavigationService
    {
        Task<INavigationResult> NavigateAsync(string name);
        Task<INavigationResult> NavigateAsync(string name, INavigationParameters parameters);
        Task<INavigationResult> GoBackAsync();
    }

    public static class PageNavigationRegistry
    {
        static readonly Dictionary<string, Type> ViewModels = new Dictionary<string, Type>();
        static readonly Dictionary<string, Type> Pages = new Dictionary<string, Type>();

        public static void Register(Type page, Type viewModel)
        {
            Pages[page.Name] = page;
            ViewModels[page.Name] = viewModel;
        }

        public static Type GetPageType(string name) =>
            Pages.TryGetValue(name, out var page) ? page : throw new KeyNotFoundException($"No page is registered as {name}.");

        public static Type GetViewModelType(string name) => ViewModels[name];
    }

    /// <summary>
    /// A failure is returned in the result, not thrown.
    /// </summary>
    public class PageNavigationService : INavigationService
    {
        readonly IContainerProvider _container;

        public PageNavigationService(IContainerProvider container)
        {
            _container = container;
        }

        public Task<INavigationResult> NavigateAsync(string name) => NavigateAsync(name, null);

        public async Task<INavigationResult> NavigateAsync(string name, INavigationParameters parameters)
        {
            try
            {
                var toParameters = parameters.With(NavigationMode.New);
                var pages = name.Split('/').Select(CreatePage).ToList();
                var target = pages.Last();
                Aware<INavigatingAware>(target, a => a.OnNavigatingTo(toParameters));

                var application = Application.Current;
                var current = application.MainPage as NavigationPage;
                var previous = current?.CurrentPage ?? application.MainPage;
                if (pages[0] is NavigationPage navigationPage)
                {
                    navigationPage.Popped += (s, e) => OnPopped(e.Page, navigationPage.CurrentPage);
                    foreach (var page in pages.Skip(1)) await navigationPage.PushAsync(page);
                    application.MainPage = navigationPage;
                }
                else if (current != null)
                {
                    foreach (var page in pages) await current.PushAsync(page);
                }
                else
                {
                    application.MainPage = target;
                }

                // The previous page's OnNavigatedFrom gets fresh parameters holding only the mode
                // here, while Prism passes it the same parameters as the target.
                if (previous != null) Aware<INavigationAware>(previous, a => a.OnNavigatedFrom(new NavigationParameters().With(NavigationMode.New)));
                Aware<INavigationAware>(target, a => a.OnNavigatedTo(toParameters));
                return new NavigationResult { Success = true };
            }
            catch (Exception e)
            {
                return new NavigationResult { Exception = e };
            }
        }

        public async Task<INavigationResult> GoBackAsync()
        {
            try
            {
                if (!(Application.Current.MainPage is NavigationPage navigationPage) || navigationPage.StackDepth < 2)
                    throw new InvalidOperationException("There is no page to go back to.");
                await navigationPage.PopAsync();
                return new NavigationResult { Success = true };
            }
            catch (Exception e)
            {
                return new NavigationResult { Exception = e };
            }
        }

        // Popped is raised both for GoBackAsync and for a pop of the NavigationPage itself.
        static void OnPopped(Page popped, Page revealed)
        {
            var parameters = new NavigationParameters().With(NavigationMode.Back);
            Aware<INavigationAware>(popped, a => a.OnNavigatedFrom(parameters));
            Aware<IDestructible>(popped, a => a.Destroy());
            Aware<INavigationAware>(revealed, a => a.OnNavigatedTo(parameters));
        }

        Page CreatePage(string name)
        {
            var page = (Page)_container.Resolve(PageNavigationRegistry.GetPageType(name));
            var viewModel = PageNavigationRegistry.GetViewModelType(name);
            if (viewModel != null) page.BindingContext = _container.Resolve(viewModel);
            return page;
        }

        static void Aware<T>(Page page, Action<T> action)
        {
            // Only the page's BindingContext is reached here; Prism also calls these interfaces on
            // the page itself when the page implements them.
            if (page?.BindingContext is T aware) action(aware);
        }
    }
}
