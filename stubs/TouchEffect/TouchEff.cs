// Stand-in for TouchEffect: TouchEff with its attached properties; a tap on the text screen runs its command and raises Completed.
using System.Linq;
using System.Windows.Input;
using TouchEffect.EventArgs;
using Xamarin.Forms;

namespace TouchEffect.EventArgs
{
    public class TouchCompletedEventArgs : System.EventArgs
    {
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

        /// <summary>
        /// This stub only stores NativeAnimation and its color and never reads them, while the
        /// TouchEffect library draws a native touch animation, such as a ripple on Android, when
        /// NativeAnimation is true.
        /// </summary>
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

        // A tapped element carrying a TouchEff (or an attached Command): run the command, then raise Completed.
        private static bool OnTapped(Element element)
        {
            var touch = element.Effects.OfType<TouchEff>().FirstOrDefault();
            var command = (ICommand)element.GetValue(CommandProperty);
            if (touch == null && command == null)
            {
                return false;
            }
            var parameter = element.GetValue(CommandParameterProperty);
            if (command != null && command.CanExecute(parameter))
            {
                command.Execute(parameter);
            }
            touch?.Completed?.Invoke(element as VisualElement, new TouchCompletedEventArgs());
            return true;
        }
    }
}
