/*
 * Declares a Xamarin.Forms view for a native advertisement that carries only bindable settings and
 * has no rendering code of its own. The source, publisher and placement identifiers and AdSize
 * hold the ad's configuration, while HasAdLoaded and OnAdLoadedCommand carry the load status and a
 * callback. All six properties are registered with nameof, so their binding names match the CLR
 * properties. All use TwoWay binding, so values written on the control also update the bound
 * source.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace Core.Ui.Prism.Views.Controls
{
    public class NativeAdControl : View
    {
        public string AdSource
        {
            get { return (string) GetValue(AdSourceProperty); }
            set { SetValue(AdSourceProperty, value); }
        }

        public string PublisherId
        {
            get { return (string) GetValue(PublisherIdProperty); }
            set { SetValue(PublisherIdProperty, value); }
        }

        public string PlacementId
        {
            get => (string) GetValue(PlacementIdProperty);
            set => SetValue(PlacementIdProperty, value);
        }

        public bool HasAdLoaded
        {
            get => (bool) GetValue(HasAdLoadedProperty);
            set => SetValue(HasAdLoadedProperty, value);
        }

        public ICommand OnAdLoadedCommand
        {
            get { return (ICommand) GetValue(OnAdLoadedCommandProperty); }
            set { SetValue(OnAdLoadedCommandProperty, value); }
        }

        public AdSize AdSize
        {
            get { return (AdSize) GetValue(AdSizeProperty); }
            set { SetValue(AdSizeProperty, value); }
        }

        /// <summary>
        /// Defaults to "admob" rather than null, so a source value exists even without a binding.
        /// </summary>
        public static readonly BindableProperty AdSourceProperty =
            BindableProperty.Create(nameof(AdSource),
                typeof(string),
                typeof(NativeAdControl),
                "admob", BindingMode.TwoWay);

        /// <summary>
        /// Publisher and placement IDs default to an empty string instead of null, so reading them
        /// with nothing bound yields empty text.
        /// </summary>
        public static readonly BindableProperty PublisherIdProperty =
            BindableProperty.Create(nameof(PublisherId),
                typeof(string),
                typeof(NativeAdControl),
                string.Empty, BindingMode.TwoWay);

        public static readonly BindableProperty PlacementIdProperty =
            BindableProperty.Create(nameof(PlacementId),
                typeof(string),
                typeof(NativeAdControl),
                string.Empty, BindingMode.TwoWay);

        /// <summary>
        /// Starts false; TwoWay binding lets a value written on the control propagate back to the
        /// bound view-model property.
        /// </summary>
        public static readonly BindableProperty HasAdLoadedProperty =
            BindableProperty.Create(nameof(HasAdLoaded),
                typeof(bool),
                typeof(NativeAdControl),
                false, BindingMode.TwoWay);

        public static readonly BindableProperty OnAdLoadedCommandProperty =
            BindableProperty.Create(nameof(OnAdLoadedCommand),
                typeof(ICommand),
                typeof(NativeAdControl),
                null, BindingMode.TwoWay);

        /// <summary>
        /// AdSize.Banner is the default when no size is set or bound.
        /// </summary>
        public static readonly BindableProperty AdSizeProperty =
            BindableProperty.Create(nameof(AdSize),
                typeof(AdSize),
                typeof(NativeAdControl),
                AdSize.Banner, BindingMode.TwoWay);
    }
}
