// Stand-in for TouchEffect: TouchEff with its attached properties; a tap on the text screen runs its command and raises Completed.
using System.Linq;
using System.Windows.Input;
using TouchEffect.EventArgs;
using Xamarin.Forms;

namespace TouchEffect.EventArgs
{
    public class TouchCompletedEventArgs : System.EventArgs
    {
        public TouchCompletedEventArgs(object parameter)
        {
            Parameter = parameter;
        }

        public object Parameter { get; }
    }
}

namespace TouchEffect
{
    public delegate void TouchCompletedEventHandler(VisualElement sender, TouchCompletedEventArgs args);

    public class TouchEff : RoutingEffect
    {
        public static readonly BindableProperty CommandProperty =
            BindableProperty.CreateAttached("Command", typeof(ICommand), typeof(TouchEff), null);

        public static readonly BindableProperty CommandParameterProperty =
            BindableProperty.CreateAttached("CommandParameter", typeof(object), typeof(TouchEff), null);

        public static readonly BindableProperty NativeAnimationProperty =
            BindableProperty.CreateAttached("NativeAnimation", typeof(bool), typeof(TouchEff), false);

        public static readonly BindableProperty NativeAnimationColorProperty =
            BindableProperty.CreateAttached("NativeAnimationColor", typeof(Color), typeof(TouchEff), Color.Default);

        static TouchEff()
        {
            TextScreen.TapHandlers.Add(OnTapped);
        }

        public TouchEff()
            : base("TouchEffect.TouchEff")
        {
        }

        public event TouchCompletedEventHandler Completed;

        public static ICommand GetCommand(BindableObject bindable) => (ICommand)bindable.GetValue(CommandProperty);

        public static void SetCommand(BindableObject bindable, ICommand value) => bindable.SetValue(CommandProperty, value);

        public static object GetCommandParameter(BindableObject bindable) => bindable.GetValue(CommandParameterProperty);

        public static void SetCommandParameter(BindableObject bindable, object value) => bindable.SetValue(CommandParameterProperty, value);

        public static bool GetNativeAnimation(BindableObject bindable) => (bool)bindable.GetValue(NativeAnimationProperty);

        public static void SetNativeAnimation(BindableObject bindable, bool value) => bindable.SetValue(NativeAnimationProperty, value);

        public static Color GetNativeAnimationColor(BindableObject bindable) => (Color)bindable.GetValue(NativeAnimationColorProperty);

        public static void SetNativeAnimationColor(BindableObject bindable, Color value) => bindable.SetValue(NativeAnimationColorProperty, value);

        // A tapped element carrying a TouchEff (or an attached Command): run the command, then raise Completed.
        private static bool OnTapped(Element element)
        {
            var touch = element.Effects.OfType<TouchEff>().FirstOrDefault();
            var command = GetCommand(element);
            if (touch == null && command == null)
            {
                return false;
            }
            var parameter = GetCommandParameter(element);
            if (command != null && command.CanExecute(parameter))
            {
                command.Execute(parameter);
            }
            touch?.Completed?.Invoke(element as VisualElement, new TouchCompletedEventArgs(parameter));
            return true;
        }
    }
}
