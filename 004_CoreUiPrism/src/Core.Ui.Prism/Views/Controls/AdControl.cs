/*
 * Defines a Xamarin.Forms view that draws nothing itself and only holds ad settings as bindable
 * properties, so bindings, styles and XAML can set and read them. Each CLR property is a thin
 * wrapper over GetValue and SetValue on its static BindableProperty, so a value set through either
 * path is the same stored value.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace Core.Ui.Prism.Views.Controls
{
    public class AdControl : View
    {
        /// <summary>
        /// Registered under the name "Type" while the CLR wrapper is AdType, so PropertyChanged
        /// events for this value carry "Type"; AdSourceProperty likewise reports "Source" rather
        /// than "AdSource".
        /// </summary>
        public static readonly BindableProperty AdTypeProperty = 
            BindableProperty.Create("Type", typeof(AdControlType), typeof(AdControl), defaultValue: AdControlType.NoAd);

        public static readonly BindableProperty AdSourceProperty = 
            BindableProperty.Create("Source", typeof(string), typeof(AdControl), defaultValue: "admob");

        public static readonly BindableProperty PublisherIdProperty = 
            BindableProperty.Create("PublisherId", typeof(string), typeof(AdControl), defaultValue: "");

        public static readonly BindableProperty PlacementIdProperty = 
            BindableProperty.Create("PlacementId", typeof(string), typeof(AdControl), defaultValue: "");

        public static readonly BindableProperty AdSizeProperty = BindableProperty.Create(
            "AdSize", typeof(AdSize), typeof(AdControl), defaultValue: AdSize.Banner);

        /// <summary>
        /// Default binding mode is TwoWay, so when the control's value changes it is written back
        /// to the bound source property without the binding having to ask for Mode=TwoWay.
        /// </summary>
        public static readonly BindableProperty HasAdLoadedProperty = BindableProperty.Create(
            "HasAdLoaded", typeof(bool), typeof(AdControl), defaultValue: false, BindingMode.TwoWay);

        /// <summary>
        /// Defaults to null when nothing is bound, so any code that runs this command has to check
        /// for null before calling CanExecute or Execute.
        /// </summary>
        public static readonly BindableProperty OnAdLoadedCommandProperty = BindableProperty.Create(
            "OnAdLoadedCommand", typeof(ICommand), typeof(AdControl), defaultValue: null);

        public ICommand OnAdLoadedCommand
        {
            get => (ICommand)GetValue(OnAdLoadedCommandProperty); 
            set => SetValue(OnAdLoadedCommandProperty, value);
        }

        public string AdSource
        {
            get => (string)GetValue(AdSourceProperty);
            set => SetValue(AdSourceProperty, value);
        }

        public string PublisherId
        {
            get => (string) GetValue(PublisherIdProperty); 
            set => SetValue(PublisherIdProperty, value);
        }

        public string PlacementId
        {
            get => (string) GetValue(PlacementIdProperty); 
            set => SetValue(PlacementIdProperty, value);
        }

        public AdControlType AdType
        {
            get => (AdControlType) GetValue(AdTypeProperty); 
            set => SetValue(AdTypeProperty, value);
        }

        public AdSize AdSize
        {
            get => (AdSize) GetValue(AdSizeProperty); 
            set => SetValue(AdSizeProperty, value);
        }

        public bool HasAdLoaded
        {
            get => (bool) GetValue(HasAdLoadedProperty); 
            set => SetValue(HasAdLoadedProperty, value);
        }
    }
}
