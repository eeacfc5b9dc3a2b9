/*
 * Builds the TV main page's visual tree in code: a header row of catalog and account controls, a
 * message frame, busy and progress feedback, the content list and a version label. Each control
 * binds to a view-model property by name, so the page's BindingContext must carry those properties
 * for anything to display or run. State-dependent styling and visibility come from DataTriggers
 * made by CreateTrigger, each applying one setter while its bound value matches and reverting
 * otherwise. The page has no content until InitializeBasicComponent assigns Content.
 */
using Core.Ui.Prism.ViewModels;
using Core.Ui.Prism.Views.Templates;
using Xamarin.Forms;

namespace Core.Ui.Prism.Views
{
    public partial class TvMainPage : ContentPage
    {
        /// <summary>
        /// Unlike the other controls, which are locals, the two catalog buttons are fields, so they
        /// stay reachable after this method returns.
        /// </summary>
        private Button FocusAreaLive;
        private Button FocusAreaOndemand;

        private void InitializeBasicComponent()
        {
            var liveItemTemplate = new DataTemplate(typeof(TrackpadLiveItem));
            var ondemandItemTemplate = new DataTemplate(typeof(TrackpadOndemandItem));

            var busyIndicator = new ActivityIndicator();
            busyIndicator.SetBinding(ActivityIndicator.IsRunningProperty, nameof(TvMainPageViewModel.IsBusy));
            busyIndicator.SetBinding(IsVisibleProperty, nameof(TvMainPageViewModel.IsBusy));

            FocusAreaLive = new Button { Text = "Live" };
            // Bold while IsLiveCatalog is true; the on-demand button's trigger uses false, so with
            // a bool value exactly one of the pair is bold, e.g. true gives a bold Live and a
            // plain On demand.
            FocusAreaLive.Triggers.Add(CreateTrigger(typeof(Button), nameof(TvMainPageViewModel.IsLiveCatalog), true, Button.FontAttributesProperty, FontAttributes.Bold));
            FocusAreaLive.SetBinding(Button.CommandProperty, nameof(TvMainPageViewModel.LiveTvCommand));

            FocusAreaOndemand = new Button { Text = "On demand" };
            FocusAreaOndemand.Triggers.Add(CreateTrigger(typeof(Button), nameof(TvMainPageViewModel.IsLiveCatalog), false, Button.FontAttributesProperty, FontAttributes.Bold));
            FocusAreaOndemand.SetBinding(Button.CommandProperty, nameof(TvMainPageViewModel.OndemandCommand));

            var signingInIndicator = new ActivityIndicator();
            signingInIndicator.SetBinding(ActivityIndicator.IsRunningProperty, nameof(TvMainPageViewModel.IsSigningIn));
            signingInIndicator.SetBinding(IsVisibleProperty, nameof(TvMainPageViewModel.IsSigningIn));

            // Starts hidden; the second trigger shows it only while Username is null, and the
            // first disables it while IsSigningIn is true.
            var loginButton = new Button { Text = "Sign in", IsVisible = false };
            loginButton.Triggers.Add(CreateTrigger(typeof(Button), nameof(TvMainPageViewModel.IsSigningIn), true, IsEnabledProperty, false));
            loginButton.Triggers.Add(CreateTrigger(typeof(Button), nameof(TvMainPageViewModel.Username), null, IsVisibleProperty, true));
            loginButton.SetBinding(Button.CommandProperty, nameof(TvMainPageViewModel.Login));

            var usernameLabel = new Label();
            usernameLabel.SetBinding(Label.TextProperty, nameof(TvMainPageViewModel.Username));
            // The label and the sign-out button use the opposite trigger to the sign-in button,
            // hidden while Username is null, so signed-in and signed-out controls swap as Username
            // changes.
            usernameLabel.Triggers.Add(CreateTrigger(typeof(Label), nameof(TvMainPageViewModel.Username), null, IsVisibleProperty, false));

            var logoutButton = new Button { Text = "Sign out" };
            logoutButton.Triggers.Add(CreateTrigger(typeof(Button), nameof(TvMainPageViewModel.Username), null, IsVisibleProperty, false));
            logoutButton.SetBinding(Button.CommandProperty, nameof(TvMainPageViewModel.Logout));

            // Bound to ProgressMsg, like progressLabel below, so the same text can show both
            // inside the frame and under the busy indicator.
            var messageLabel = new Label();
            messageLabel.SetBinding(Label.TextProperty, nameof(TvMainPageViewModel.ProgressMsg));

            var dismissButton = new Button { Text = "OK" };
            dismissButton.SetBinding(Button.CommandProperty, nameof(TvMainPageViewModel.Dismiss));

            var messageFrame = new Frame
            {
                Content = new StackLayout { Children = { messageLabel, dismissButton } }
            };
            messageFrame.SetBinding(IsVisibleProperty, nameof(TvMainPageViewModel.ShowMsg));

            // The on-demand template is the default; the trigger below swaps in the live template
            // while IsLiveCatalog is true and restores the default when it is false.
            var contentView = new CollectionView { ItemTemplate = ondemandItemTemplate };
            // Hidden while IsBusy is true, when busyIndicator is shown instead.
            contentView.Triggers.Add(CreateTrigger(typeof(CollectionView), nameof(TvMainPageViewModel.IsBusy), true, IsVisibleProperty, false));
            contentView.Triggers.Add(CreateTrigger(typeof(CollectionView), nameof(TvMainPageViewModel.IsLiveCatalog), true, ItemsView.ItemTemplateProperty, liveItemTemplate));
            contentView.SetBinding(ItemsView.ItemsSourceProperty, nameof(TvMainPageViewModel.ContentGroups));

            var versionLabel = new Label();
            versionLabel.SetBinding(Label.TextProperty, nameof(TvMainPageViewModel.AppVersion));

            var progressLabel = new Label();
            progressLabel.SetBinding(Label.TextProperty, nameof(TvMainPageViewModel.ProgressMsg));

            Content = new StackLayout
            {
                Children =
                {
                    new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        Children = { FocusAreaLive, FocusAreaOndemand, signingInIndicator, loginButton, usernameLabel, logoutButton }
                    },
                    messageFrame,
                    busyIndicator,
                    progressLabel,
                    contentView,
                    versionLabel
                }
            };
        }

        /// <summary>
        /// The trigger fires when the bound value equals value; a null value matches a property
        /// that is currently null.
        /// </summary>
        private static DataTrigger CreateTrigger(System.Type targetType, string path, object value, BindableProperty property, object propertyValue)
        {
            var trigger = new DataTrigger(targetType)
            {
                Binding = new Binding(path),
                Value = value
            };
            // Only one setter is added, so controls needing two state effects, like loginButton,
            // take two triggers.
            trigger.Setters.Add(new Setter { Property = property, Value = propertyValue });
            return trigger;
        }
    }
}
