// Stand-in for the Behaviors library of Xamarin.Forms (namespace Behaviors: EventHandlerBehavior,
// InvokeCommandAction): an event of the page, named by EventName, runs the behaviour's actions; a
// command action executes its bound command. Behaviours take the binding context of the element
// they are attached to, so their bindings reach the page's view model.
using System;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Windows.Input;
using Xamarin.Forms;

namespace Behaviors
{
    public interface IAction
    {
        bool Execute(object sender, object parameter);
    }

    public class BehaviorBase<T> : Behavior<T> where T : BindableObject
    {
        public T AssociatedObject { get; private set; }

        protected override void OnAttachedTo(T bindable)
        {
            base.OnAttachedTo(bindable);
            AssociatedObject = bindable;
            if (bindable.BindingContext != null)
            {
                BindingContext = bindable.BindingContext;
            }
            bindable.BindingContextChanged += OnBindingContextChanged;
        }

        protected override void OnDetachingFrom(T bindable)
        {
            base.OnDetachingFrom(bindable);
            bindable.BindingContextChanged -= OnBindingContextChanged;
            AssociatedObject = null;
        }

        private void OnBindingContextChanged(object sender, EventArgs e)
        {
            BindingContext = AssociatedObject.BindingContext;
        }
    }

    [ContentProperty("Actions")]
    public class EventHandlerBehavior : BehaviorBase<VisualElement>
    {
        public static readonly BindableProperty EventNameProperty =
            BindableProperty.Create(nameof(EventName), typeof(string), typeof(EventHandlerBehavior), null, propertyChanged: OnEventNameChanged);

        private Delegate eventHandler;
        private EventInfo eventInfo;

        public EventHandlerBehavior()
        {
            Actions = new ObservableCollection<BindableObject>();
        }

        public string EventName
        {
            get => (string)GetValue(EventNameProperty);
            set => SetValue(EventNameProperty, value);
        }

        public ObservableCollection<BindableObject> Actions { get; }

        protected override void OnAttachedTo(VisualElement bindable)
        {
            base.OnAttachedTo(bindable);
            RegisterEvent(EventName);
        }

        protected override void OnDetachingFrom(VisualElement bindable)
        {
            DeregisterEvent();
            base.OnDetachingFrom(bindable);
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            foreach (var action in Actions)
            {
                action.BindingContext = BindingContext;
            }
        }

        private static void OnEventNameChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var behavior = (EventHandlerBehavior)bindable;
            if (behavior.AssociatedObject == null)
            {
                return;
            }
            behavior.DeregisterEvent();
            behavior.RegisterEvent((string)newValue);
        }

        private void RegisterEvent(string name)
        {
            if (string.IsNullOrWhiteSpace(name) || AssociatedObject == null)
            {
                return;
            }
            eventInfo = AssociatedObject.GetType().GetRuntimeEvent(name);
            if (eventInfo == null)
            {
                throw new ArgumentException($"EventHandlerBehavior: can't register the '{name}' event.");
            }
            var methodInfo = typeof(EventHandlerBehavior).GetTypeInfo().GetDeclaredMethod(nameof(OnEvent));
            eventHandler = methodInfo.CreateDelegate(eventInfo.EventHandlerType, this);
            eventInfo.AddEventHandler(AssociatedObject, eventHandler);
        }

        private void DeregisterEvent()
        {
            if (eventInfo != null && eventHandler != null && AssociatedObject != null)
            {
                eventInfo.RemoveEventHandler(AssociatedObject, eventHandler);
            }
            eventInfo = null;
            eventHandler = null;
        }

        private void OnEvent(object sender, object eventArgs)
        {
            foreach (var bindable in Actions)
            {
                bindable.BindingContext = BindingContext;
                (bindable as IAction)?.Execute(sender, eventArgs);
            }
        }
    }

    public class InvokeCommandAction : BindableObject, IAction
    {
        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(InvokeCommandAction), null);

        public static readonly BindableProperty CommandParameterProperty =
            BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(InvokeCommandAction), null);

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }

        public bool Execute(object sender, object parameter)
        {
            var command = Command;
            if (command == null)
            {
                return false;
            }
            // A set CommandParameter takes precedence over the event arguments. Unlike the
            // Behaviors library's InvokeCommandAction, this stub has no Converter or
            // ConverterParameter, so the event arguments reach the command unconverted.
            var value = CommandParameter ?? parameter;
            if (!command.CanExecute(value))
            {
                return false;
            }
            command.Execute(value);
            return true;
        }
    }
}
