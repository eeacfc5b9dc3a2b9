/*
 * Builds the TV main page in code: a header with live and on-demand tabs and an account area, a
 * dismissible warning, and bound content groups in a scroll view. A spinner, version label and
 * progress overlay are layered in one grid, and later children draw on top. Visibility and text
 * come from bindings such as IsLiveCatalog, Username, IsBusy and ProgressMsg.
 */
using Core.Ui.Prism.Business;
using Core.Ui.Prism.Localization;
using Core.Ui.Prism.MarkupExtensions;
using Prism.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Core.Ui.Prism.Views
{
	public partial class TvMainPage : ContentPage
	{
        private void InitializeComponent()
        {
            InitializeBasicComponent();
            var liveTemplate = new DataTemplate(LoadLiveTemplate);
            var ondemandTemplate = new DataTemplate(LoadOndemandTemplate);
            var templateSelector = new CatalogItemTemplateSelector
            {
                LiveTemplate = liveTemplate,
                OndemandTemplate = ondemandTemplate
            };
            Resources = new ResourceDictionary
            {
                { "LiveTemplate", liveTemplate },
                { "OndemandTemplate", ondemandTemplate },
                { "TemplateSelector", templateSelector }
            };
            BackgroundColor = (Color)FindStaticResource("PrimaryDark");

            var busyIndicator = new ActivityIndicator
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                Color = (Color)FindStaticResource("Accent")
            };
            busyIndicator.SetBinding(ActivityIndicator.IsRunningProperty, "IsBusy");
            busyIndicator.SetBinding(VisualElement.IsVisibleProperty, "IsBusy");

            var logo = new Image
            {
                Margin = new Thickness(20, 10, 0, 0),
                Source = (ImageSource)new ImageResourceExtension { Source = "actionbar_logo_quasabex.png" }.ProvideValue(null),
                HeightRequest = 40
            };

            var liveIndicator = new BoxView
            {
                VerticalOptions = LayoutOptions.Start,
                HeightRequest = 2,
                Color = (Color)FindStaticResource("Accent")
            };
            liveIndicator.SetBinding(VisualElement.IsVisibleProperty, "IsLiveCatalog");
            var liveButton = CreateFocusAreaButton("FocusAreaLive");
            liveButton.SetBinding(Button.CommandProperty, "LiveTvCommand");
            var liveLabel = CreateTabLabel(StringKeys.LiveTv);
            var liveArea = new StackLayout
            {
                Children =
                {
                    new Grid
                    {
                        Padding = new Thickness(10),
                        Children = { liveIndicator, liveButton, liveLabel }
                    }
                }
            };
            liveArea.Triggers.Add(CreateFocusedAreaTrigger(liveButton));

            var ondemandIndicator = new BoxView
            {
                VerticalOptions = LayoutOptions.Start,
                HeightRequest = 2,
                Color = (Color)FindStaticResource("Accent")
            };
            ondemandIndicator.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsLiveCatalog", converter: FindConverter("InverseBoolConverter")));
            var ondemandButton = CreateFocusAreaButton("FocusAreaOndemand");
            ondemandButton.SetBinding(Button.CommandProperty, "OndemandCommand");
            var ondemandLabel = CreateTabLabel(StringKeys.Ondemand);
            var ondemandArea = new StackLayout
            {
                Children =
                {
                    new Grid
                    {
                        Padding = new Thickness(10),
                        Children = { ondemandIndicator, ondemandButton, ondemandLabel }
                    }
                }
            };
            ondemandArea.Triggers.Add(CreateFocusedAreaTrigger(ondemandButton));

            FocusAreaLive = liveButton;
            FocusAreaOndemand = ondemandButton;

            var tabs = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 5,
                Children = { logo, liveArea, ondemandArea }
            };

            var signingInIndicator = new ActivityIndicator
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                HeightRequest = 20,
                Color = (Color)FindStaticResource("Accent")
            };
            signingInIndicator.SetBinding(ActivityIndicator.IsRunningProperty, "IsSigningIn");
            signingInIndicator.SetBinding(VisualElement.IsVisibleProperty, "IsSigningIn");

            var signInButton = new Button
            {
                Text = GetLocalizedString("SignIn"),
                HeightRequest = 40,
                VerticalOptions = LayoutOptions.Fill
            };
            signInButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("Username", converter: FindConverter("NullOrEmptyConverter")));
            signInButton.SetBinding(Button.CommandProperty, "Login");
            var signInFocusTrigger = new Trigger(typeof(Button))
            {
                Property = VisualElement.IsFocusedProperty,
                Value = true
            };
            signInFocusTrigger.Setters.Add(new Setter
            {
                Property = VisualElement.StyleProperty,
                Value = FindStaticResource("HighlightButtonStyle")
            });
            signInButton.Triggers.Add(signInFocusTrigger);

            var usernameLabel = new Label
            {
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                VerticalTextAlignment = TextAlignment.Center
            };
            usernameLabel.SetBinding(Label.TextProperty, "Username");
            usernameLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("Username", converter: FindConverter("NotNullOrEmptyConverter")));

            var signOutButton = new Button
            {
                FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Button)),
                Text = GetLocalizedString("SignOut"),
                HeightRequest = 40
            };
            signOutButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("Username", converter: FindConverter("NotNullOrEmptyConverter")));
            signOutButton.SetBinding(Button.CommandProperty, "Logout");

            var account = new StackLayout
            {
                Margin = new Thickness(0, 10, 15, 0),
                Orientation = StackOrientation.Horizontal,
                Children = { signInButton, usernameLabel, signOutButton }
            };
            account.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsSigningIn", converter: FindConverter("InverseBoolConverter")));

            var header = new FlexLayout
            {
                Direction = FlexDirection.Row,
                JustifyContent = FlexJustify.SpaceBetween,
                AlignItems = FlexAlignItems.Center,
                HorizontalOptions = LayoutOptions.Fill,
                Children = { tabs, signingInIndicator, account }
            };

            var warningLabel = new Label
            {
                Text = GetLocalizedString("WarningOldRes"),
                TextColor = Color.Black,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            var dismissButton = new Button
            {
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 30,
                Text = GetLocalizedString("Dismiss")
            };
            dismissButton.SetBinding(Button.CommandProperty, "Dismiss");
            var dismissFocusTrigger = new Trigger(typeof(Button))
            {
                Property = VisualElement.IsFocusedProperty,
                Value = true
            };
            dismissFocusTrigger.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = Color.BlanchedAlmond });
            dismissFocusTrigger.Setters.Add(new Setter { Property = Button.TextColorProperty, Value = Color.Black });
            dismissButton.Triggers.Add(dismissFocusTrigger);

            var message = new StackLayout
            {
                Margin = new Thickness(30, 10, 30, 10),
                Padding = new Thickness(10),
                BackgroundColor = Color.BurlyWood,
                VerticalOptions = LayoutOptions.Start,
                Orientation = StackOrientation.Horizontal,
                Children = { warningLabel, dismissButton }
            };
            message.SetBinding(VisualElement.IsVisibleProperty, "ShowMsg");

            var contentGroups = new StackLayout { Spacing = 20 };
            contentGroups.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsBusy", converter: FindConverter("InverseBoolConverter")));
            contentGroups.SetBinding(BindableLayout.ItemsSourceProperty, "ContentGroups");
            BindableLayout.SetItemTemplate(contentGroups, new DataTemplate(LoadContentGroupTemplate));

            var scroll = new ScrollView
            {
                Content = new StackLayout
                {
                    Children = { header, message, contentGroups }
                }
            };

            var versionLabel = new Label
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.End,
                FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label)),
                Opacity = 0.5,
                BackgroundColor = Color.Black
            };
            versionLabel.SetBinding(Label.TextProperty, "AppVersion");

            var progressBackground = new ContentView
            {
                BackgroundColor = (Color)FindStaticResource("PrimaryDark"),
                Opacity = 0.7,
                VerticalOptions = LayoutOptions.Fill
            };
            var progressLabel = new Label
            {
                Padding = new Thickness(7),
                BackgroundColor = (Color)FindStaticResource("PrimaryDark"),
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                FontAttributes = FontAttributes.Bold
            };
            progressLabel.SetDynamicResource(VisualElement.StyleProperty, "TitleStyle");
            progressLabel.SetBinding(Label.TextProperty, "ProgressMsg");
            var progress = new Grid
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill,
                Children = { progressBackground, progressLabel }
            };
            progress.SetBinding(VisualElement.IsVisibleProperty, new Binding("ProgressMsg", converter: FindConverter("NotNullOrEmptyConverter")));

            Content = new Grid
            {
                Children = { busyIndicator, scroll, versionLabel, progress }
            };
        }

        /// <summary>
        /// An invisible, transparent button shares its grid cell with the tab's indicator and
        /// label, giving the tab something focusable.
        /// </summary>
        private Button CreateFocusAreaButton(string styleId)
        {
            var button = new Button
            {
                StyleId = styleId,
                Opacity = 0,
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Center
            };
            AbsoluteLayout.SetLayoutBounds(button, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(button, AbsoluteLayoutFlags.All);
            return button;
        }

        private Label CreateTabLabel(string stringKey)
        {
            var label = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalOptions = LayoutOptions.Center
            };
            // The key string itself is the binding source; LocalizeStringConverter turns it into
            // the displayed text.
            label.SetBinding(Label.TextProperty, new Binding(".", converter: FindConverter("LocalizeStringConverter"), source: stringKey));
            label.SetDynamicResource(VisualElement.StyleProperty, "SubtitleStyle");
            return label;
        }

        private DataTrigger CreateFocusedAreaTrigger(Button focusArea)
        {
            // Gives the tab's StackLayout the Primary background while its invisible button has
            // focus.
            var trigger = new DataTrigger(typeof(StackLayout))
            {
                Binding = new Binding("IsFocused", source: focusArea),
                Value = true
            };
            trigger.Setters.Add(new Setter
            {
                Property = VisualElement.BackgroundColorProperty,
                Value = FindStaticResource("Primary")
            });
            return trigger;
        }

        private static string GetLocalizedString(string key)
        {
            return ((IMarkupExtension<string>)new StringResourceExtension { Key = key }).ProvideValue(null);
        }

        private IValueConverter FindConverter(string key)
        {
            return (IValueConverter)FindStaticResource(key);
        }

        private object FindStaticResource(string key)
        {
            // Page resources are searched first, then the application's. A key in neither gives
            // null, and casting that null to Color throws.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            return null;
        }
    }
}
