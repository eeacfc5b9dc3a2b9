// Stand-in for Prism (Prism.Navigation.Xaml, Prism.Behaviors): the NavigateTo markup extension, EventToCommandBehavior and the prism xmlns.
using System;
using System.Reflection;
using System.Windows.Input;
using Prism.Ioc;
using Prism.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

[assembly: XmlnsDefinition("http://prismlibrary.com", "Prism.DryIoc")]
[assembly: XmlnsDefinition("http://prismlibrary.com", "Prism.Ioc")]
[assembly: XmlnsDefinition("http://prismlibrary.com", "Prism.Mvvm")]
[assembly: XmlnsDefinition("http://prismlibrary.com", "Prism.Navigation.Xaml")]
[assembly: XmlnsDefinition("http://prismlibrary.com", "Prism.Services.Dialogs")]

namespace Prism.Navigation.Xaml
{
    // {prism:NavigateTo Name=LiveTvPage}: a command navigating relative to the page holding the element it was set on.
    public class NavigateToExtension : IMarkupExtension<ICommand>, ICommand
    {
        private Element _target;

        /// <summary>
        /// Never raised here, as add and remove are empty; Prism's navigation extension raises it
        /// so the command is disabled while a navigation runs.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public string Name { get; set; }

        public ICommand ProvideValue(IServiceProvider serviceProvider)
        {
            var valueTarget = serviceProvider?.GetService(typeof(IProvideValueTarget)) as IProvideValueTarget;
            _target = valueTarget?.TargetObject as Element;
            return this;
        }

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider) => ProvideValue(serviceProvider);

        public bool CanExecute(object parameter) => !string.IsNullOrEmpty(Name);

        public async void Execute(object parameter)
        {
            var navigation = (PageNavigationService)ContainerLocator.Container.Resolve<INavigationService>();
            await navigation.NavigateFromAsync(_target, Name, parameter as INavigationParameters, null);
        }
    }
}

namespace Prism.Behaviors
{
    // Runs Command when the attached element raises the event named by EventName.
    public class EventToCommandBehavior : Behavior<VisualElement>
    {
        public static readonly BindableProperty EventNameProperty =
            BindableProperty.Create(nameof(EventName), typeof(string), typeof(EventToCommandBehavior));

        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(EventToCommandBehavior));

        private VisualElement _associatedObject;
        private EventInfo _event;
        private Delegate _handler;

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

        protected override void OnAttachedTo(VisualElement bindable)
        {
            base.OnAttachedTo(bindable);
            _associatedObject = bindable;
            BindingContext = bindable.BindingContext;
            bindable.BindingContextChanged += OnBindingContextChanged;
            _event = bindable.GetType().GetRuntimeEvent(EventName)
                ?? throw new ArgumentException($"{bindable.GetType().Name} has no event '{EventName}'");
            _handler = Delegate.CreateDelegate(_event.EventHandlerType, this,
                typeof(EventToCommandBehavior).GetMethod(nameof(OnEventRaised), BindingFlags.NonPublic | BindingFlags.Instance));
            _event.AddEventHandler(bindable, _handler);
        }

        protected override void OnDetachingFrom(VisualElement bindable)
        {
            _event?.RemoveEventHandler(bindable, _handler);
            bindable.BindingContextChanged -= OnBindingContextChanged;
            _associatedObject = null;
            base.OnDetachingFrom(bindable);
        }

        private void OnBindingContextChanged(object sender, EventArgs e)
        {
            BindingContext = _associatedObject?.BindingContext;
        }

        private void OnEventRaised(object sender, EventArgs e)
        {
            var command = Command;
            if (command != null && command.CanExecute(null))
            {
                // The command always gets null here; Prism passes CommandParameter, or the event
                // args, optionally converted or read through EventArgsParameterPath.
                command.Execute(null);
            }
        }
    }
}
