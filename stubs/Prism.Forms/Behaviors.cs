// Stand-in for the Prism.Forms package, which is not served: runs a command when an event of the
// element is raised, with the element's BindingContext, so that the command can be bound.
using System;
using System.Reflection;
using System.Windows.Input;
using Xamarin.Forms;

namespace Prism.Behaviors
{
    /// <summary>
    /// Unlike Prism's behavior, this one has no CommandParameter or EventArgsConverter, so only
    /// EventArgsParameterPath gives the command its parameter.
    /// </summary>
    public class EventToCommandBehavior : Behavior<VisualElement>
    {
        public static readonly BindableProperty EventNameProperty =
            BindableProperty.Create(nameof(EventName), typeof(string), typeof(EventToCommandBehavior));

        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(EventToCommandBehavior));

        public static readonly BindableProperty EventArgsParameterPathProperty =
            BindableProperty.Create(nameof(EventArgsParameterPath), typeof(string), typeof(EventToCommandBehavior));

        VisualElement _element;
        EventInfo _event;
        Delegate _handler;

        public string EventName
        {
            get => (string)GetValue(EventNameProperty);
            set => SetValue(EventNameProperty, value);
        }

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        /// <summary>
        /// A property path into the event's arguments that is passed to the command.
        /// </summary>
        public string EventArgsParameterPath
        {
            get => (string)GetValue(EventArgsParameterPathProperty);
            set => SetValue(EventArgsParameterPathProperty, value);
        }

        protected override void OnAttachedTo(VisualElement bindable)
        {
            base.OnAttachedTo(bindable);
            _element = bindable;
            BindingContext = bindable.BindingContext;
            bindable.BindingContextChanged += OnElementBindingContextChanged;
            _event = bindable.GetType().GetRuntimeEvent(EventName)
                     ?? throw new ArgumentException($"{bindable.GetType().Name} has no event {EventName}.");
            _handler = GetType().GetTypeInfo().GetDeclaredMethod(nameof(OnEventRaised)).CreateDelegate(_event.EventHandlerType, this);
            _event.AddEventHandler(bindable, _handler);
        }

        protected override void OnDetachingFrom(VisualElement bindable)
        {
            _event.RemoveEventHandler(bindable, _handler);
            bindable.BindingContextChanged -= OnElementBindingContextChanged;
            _element = null;
            base.OnDetachingFrom(bindable);
        }

        void OnElementBindingContextChanged(object sender, EventArgs e) => BindingContext = _element.BindingContext;

        void OnEventRaised(object sender, EventArgs eventArgs)
        {
            object parameter = null;
            if (!string.IsNullOrEmpty(EventArgsParameterPath))
            {
                parameter = eventArgs;
                foreach (var name in EventArgsParameterPath.Split('.'))
                    parameter = parameter?.GetType().GetRuntimeProperty(name)?.GetValue(parameter);
            }

            if (Command != null && Command.CanExecute(parameter)) Command.Execute(parameter);
        }
    }
}
