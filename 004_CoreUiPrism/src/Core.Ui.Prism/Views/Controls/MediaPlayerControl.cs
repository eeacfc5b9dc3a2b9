/*
 * Declares a Xamarin.Forms view for audio or video playback that holds only bindable settings and
 * callbacks, with no drawing or playback code of its own. The source, media type and header
 * strings, and the AutoPlay and ShowSeekbar flags, are bound TwoWay, so values set on the control
 * also flow back to the bound source. Three callback commands let a binding supply handlers for
 * errors, state changes and status messages. CurrentState and SendCommand run the other way,
 * OneWayToSource: whatever is set on the control is copied to the bound source, and nothing is
 * read back from it.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace Core.Ui.Prism.Views.Controls
{
    public class MediaPlayerControl : View
    {
        /// <summary>
        /// Nested enum, so callers name these values as MediaPlayerControl.PlayerCommand;
        /// SuspendPlayer and ResumePlayer are separate values from Pause and Play.
        /// </summary>
        public enum PlayerCommand
        {
            Play,
            Pause,
            SuspendPlayer,
            ResumePlayer,
        }

        public enum PlayerType
        {
            Audio,
            Video,
        }

        /// <summary>
        /// Lifecycle values for CurrentState; Closed is the first value and also the registered
        /// default.
        /// </summary>
        public enum PlayerState
        {
            Closed,
            Opening,
            Loading,
            Buffering,
            Ready,
            Playing,
            Paused,
            Stopped,
            Ended,
        }

        public string Source
        {
            get { return (string) GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        public string MediaType
        {
            get { return (string) GetValue(MediaTypeProperty); }
            set { SetValue(MediaTypeProperty, value); }
        }

        public string VastTag
        {
            get { return (string) GetValue(VastTagProperty); }
            set { SetValue(VastTagProperty, value); }
        }

        public string PlayerAgent
        {
            get { return (string) GetValue(PlayerAgentProperty); }
            set { SetValue(PlayerAgentProperty, value); }
        }

        public string Referrer
        {
            get { return (string) GetValue(ReferrerProperty); }
            set { SetValue(ReferrerProperty, value); }
        }

        public string CustomHeader1
        {
            get { return (string) GetValue(CustomHeader1Property); }
            set { SetValue(CustomHeader1Property, value); }
        }

        public bool AutoPlay
        {
            get { return (bool) GetValue(AutoPlayProperty); }
            set { SetValue(AutoPlayProperty, value); }
        }

        public bool ShowSeekbar
        {
            get { return (bool) GetValue(ShowSeekbarProperty); }
            set { SetValue(ShowSeekbarProperty, value); }
        }

        /// <summary>
        /// Plain auto-property with no BindableProperty behind it, so it cannot be a binding target
        /// and raises no change notification; it starts as Audio, the enum's first value.
        /// </summary>
        public PlayerType Type { get; set; }

        public PlayerState CurrentState
        {
            get { return (PlayerState) GetValue(CurrentStateProperty); }
            set { SetValue(CurrentStateProperty, value); }
        }

        public ICommand OnError
        {
            get { return (ICommand) GetValue(OnErrorProperty); }
            set { SetValue(OnErrorProperty, value); }
        }

        public ICommand OnPlayerStateChanged
        {
            get { return (ICommand) GetValue(OnPlayerStateChangedProperty); }
            set { SetValue(OnPlayerStateChangedProperty, value); }
        }

        public ICommand OnStatusMessage
        {
            get { return (ICommand) GetValue(OnStatusMessageProperty); }
            set { SetValue(OnStatusMessageProperty, value); }
        }

        /// <summary>
        /// Because the binding is OneWayToSource, a command assigned here on the control is copied
        /// out to the bound view-model property, and a value set in the view model is not applied
        /// back.
        /// </summary>
        public ICommand SendCommand
        {
            get { return (ICommand) GetValue(SendCommandProperty); }
            set { SetValue(SendCommandProperty, value); }
        }

        /// <summary>
        /// Unless noted otherwise, each property below defaults to null, and TwoWay binding writes
        /// changes made on the control back to the source.
        /// </summary>
        public static readonly BindableProperty SourceProperty = BindableProperty.Create("Source", typeof(string), typeof(MediaPlayerControl), defaultValue: null, BindingMode.TwoWay);
        public static readonly BindableProperty MediaTypeProperty = BindableProperty.Create("MediaType", typeof(string), typeof(MediaPlayerControl), defaultValue: null, BindingMode.TwoWay);
        public static readonly BindableProperty VastTagProperty = BindableProperty.Create("VastTag", typeof(string), typeof(MediaPlayerControl), defaultValue: null, BindingMode.TwoWay);
        /// <summary>
        /// Unlike the other string properties, the agent has a non-null default, so it holds a
        /// value even when nothing is bound.
        /// </summary>
        public static readonly BindableProperty PlayerAgentProperty = BindableProperty.Create("PlayerAgent", typeof(string), typeof(MediaPlayerControl), defaultValue: "QuasaBex/X", BindingMode.TwoWay);
        public static readonly BindableProperty ReferrerProperty = BindableProperty.Create("Referrer", typeof(string), typeof(MediaPlayerControl), defaultValue: null, BindingMode.TwoWay);
        public static readonly BindableProperty CustomHeader1Property = BindableProperty.Create("CustomHeader1", typeof(string), typeof(MediaPlayerControl), defaultValue: null, BindingMode.TwoWay);
        /// <summary>
        /// Both flags default to false, so they stay off unless set or bound to true.
        /// </summary>
        public static readonly BindableProperty AutoPlayProperty = BindableProperty.Create("AutoPlay", typeof(bool), typeof(MediaPlayerControl), defaultValue: false, BindingMode.TwoWay);
        public static readonly BindableProperty ShowSeekbarProperty = BindableProperty.Create("ShowSeekbar", typeof(bool), typeof(MediaPlayerControl), defaultValue: false, BindingMode.TwoWay);
        /// <summary>
        /// Registered under the name "PlayerState", which differs from the CLR property name, with
        /// Closed as the starting value; OneWayToSource means a state set on the control reaches
        /// the source, while source changes are not applied back to the control.
        /// </summary>
        public static readonly BindableProperty CurrentStateProperty = BindableProperty.Create("PlayerState", typeof(PlayerState), typeof(MediaPlayerControl), defaultValue: PlayerState.Closed, BindingMode.OneWayToSource);
        /// <summary>
        /// These callback commands stay null until a binding or setter supplies a command.
        /// </summary>
        public static readonly BindableProperty OnErrorProperty = BindableProperty.Create("OnError", typeof(ICommand), typeof(MediaPlayerControl), defaultValue: null, BindingMode.TwoWay);
        public static readonly BindableProperty OnPlayerStateChangedProperty = BindableProperty.Create("OnPlayerStateChanged", typeof(ICommand), typeof(MediaPlayerControl), defaultValue: null, BindingMode.TwoWay);
        public static readonly BindableProperty OnStatusMessageProperty = BindableProperty.Create("OnStatusMessage", typeof(ICommand), typeof(MediaPlayerControl), defaultValue: null, BindingMode.TwoWay);
        public static readonly BindableProperty SendCommandProperty = BindableProperty.Create("SendCommand", typeof(ICommand), typeof(MediaPlayerControl), defaultValue: null, BindingMode.OneWayToSource);
    }
}
