/*
 * Builds the whole detail page in code: a full-screen collection view whose header holds the
 * backdrop with play overlay, release info, overview, credits, action buttons, an ad slot and the
 * Episodes/More Like This tabs, with a back button, home picker, busy label and cast control
 * layered above it in an absolute layout. Almost every value is bound by path to the page's
 * binding context, and taps reach commands through touch effects. The three item templates go into
 * page resources first, so FindResource can resolve "TvEpisode" for the list, while other keys
 * fall back to application resources.
 */
using System;
using FFImageLoading.Forms;
using Prism.Behaviors;
using Prism.Navigation;
using TouchEffect;
using Xamarin.Forms;
using Core.Ui.Prism.MarkupExtensions;
using Core.Ui.Prism.ViewModels;
using Core.Ui.Prism.Localization;

namespace Core.Ui.Prism.Views
{
    public partial class VodDetailPage : ContentPage, INavigationAware, INavigatedAware
    {
        private DataTemplate CatalogItemTemplate;
        private DataTemplate YoutubeItemTemplate;
        private DataTemplate TvEpisodeTemplate;
        private Controls.AdControl AdControl;
        private StackLayout MenuMore;
        private StackLayout MenuEpisodes;
        private StackLayout MenuMoreLikeThis;
        private BoxView HighLightEpisodes;
        private BoxView HighLightMoreLikeThis;
        private CollectionView MainColView;

        private void InitializeComponent()
        {
            CatalogItemTemplate = new DataTemplate(CreateCatalogItemView);
            YoutubeItemTemplate = new DataTemplate(CreateYoutubeItemView);
            TvEpisodeTemplate = new DataTemplate(CreateTvEpisodeView);

            Resources = new ResourceDictionary
            {
                { "CatalogItem", CatalogItemTemplate },
                { "YoutubeItem", YoutubeItemTemplate },
                { "TvEpisode", TvEpisodeTemplate }
            };
            NavigationPage.SetHasNavigationBar(this, false);

            var layout = new AbsoluteLayout { BackgroundColor = Color.Black };

            // Empty view
            var emptyLabel = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = Color.DimGray
            };
            emptyLabel.SetBinding(Label.TextProperty, LocalizedBinding(StringKeys.NoItems));

            // Header: backdrop with play button and title
            var header = new StackLayout();

            var playGrid = new Grid();
            AddTouch(playGrid, "Play");

            var backdrop = new CachedImage
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start,
                FadeAnimationForCachedImages = true,
                Aspect = Aspect.AspectFill,
                HeightRequest = 200,
                DownsampleToViewSize = true
            };
            backdrop.SetBinding(CachedImage.SourceProperty, "BackdropUrl");
            playGrid.Children.Add(backdrop);

            playGrid.Children.Add(new Frame
            {
                BorderColor = Color.WhiteSmoke,
                BackgroundColor = Color.Black,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                HasShadow = true,
                CornerRadius = 100f,
                WidthRequest = 30,
                HeightRequest = 30,
                Opacity = 0.5
            });

            var titleGrid = new Grid
            {
                VerticalOptions = LayoutOptions.End,
                HorizontalOptions = LayoutOptions.Start
            };
            titleGrid.Children.Add(new ContentView
            {
                BackgroundColor = FindResource<Color>("PrimaryDark"),
                Opacity = 0.5,
                VerticalOptions = LayoutOptions.Fill
            });
            var titleLabel = new Label
            {
                Padding = new Thickness(5),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.End,
                MaxLines = 2
            };
            titleLabel.SetBinding(Label.TextProperty, "Title");
            titleLabel.SetDynamicResource(VisualElement.StyleProperty, "TitleStyle");
            titleLabel.FontAttributes = FontAttributes.Bold;
            titleGrid.Children.Add(titleLabel);
            playGrid.Children.Add(titleGrid);

            playGrid.Children.Add(new Image
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                WidthRequest = 30,
                HeightRequest = 30,
                Source = ImageResource("ic_play.png")
            });
            header.Children.Add(playGrid);

            // Details
            var releaseInfoLabel = new Label
            {
                Margin = new Thickness(20, 0),
                TextColor = Color.DarkGray
            };
            releaseInfoLabel.SetBinding(Label.TextProperty, "ReleaseInfo");
            header.Children.Add(releaseInfoLabel);

            var overviewLabel = new Label
            {
                MaxLines = 10,
                Margin = new Thickness(10, 2)
            };
            overviewLabel.SetBinding(Label.TextProperty, "Overview");
            header.Children.Add(overviewLabel);

            var creditsStack = new StackLayout { Margin = new Thickness(10, 2) };
            var castLabel = new Label();
            castLabel.SetBinding(Label.TextProperty, "CastLine");
            creditsStack.Children.Add(castLabel);
            var crewLabel = new Label();
            crewLabel.SetBinding(Label.TextProperty, "CrewLine");
            creditsStack.Children.Add(crewLabel);
            header.Children.Add(creditsStack);

            // Actions
            var actions = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.End
            };

            var myListAction = CreateActionStack("MyListCommand");
            myListAction.VerticalOptions = LayoutOptions.FillAndExpand;
            myListAction.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsYoutube", converter: FindResource<IValueConverter>("InverseBoolConverter")));
            var addIcon = CreateTintedIcon("ic_plus.png");
            addIcon.SetBinding(VisualElement.IsVisibleProperty, new Binding("AddedToMyList", converter: FindResource<IValueConverter>("InverseBoolConverter")));
            myListAction.Children.Add(addIcon);
            var addedIcon = CreateTintedIcon("ic_tick.png");
            addedIcon.SetBinding(VisualElement.IsVisibleProperty, "AddedToMyList");
            myListAction.Children.Add(addedIcon);
            var myListLabel = new Label { VerticalOptions = LayoutOptions.End };
            myListLabel.SetBinding(Label.TextProperty, LocalizedBinding(StringKeys.MyList));
            myListAction.Children.Add(myListLabel);
            actions.Children.Add(myListAction);

            var likeAction = CreateActionStack("LikeCommand");
            likeAction.Children.Add(CreateTintedIcon("ic_like.png"));
            var likeLabel = new Label { HorizontalTextAlignment = TextAlignment.Center };
            likeLabel.SetBinding(Label.TextProperty, LocalizedBinding(StringKeys.Like));
            likeAction.Children.Add(likeLabel);
            actions.Children.Add(likeAction);

            var dislikeAction = CreateActionStack("DislikeCommand");
            dislikeAction.Children.Add(CreateTintedIcon("ic_dislike.png"));
            var dislikeLabel = new Label();
            dislikeLabel.SetBinding(Label.TextProperty, LocalizedBinding(StringKeys.Dislike));
            dislikeAction.Children.Add(dislikeLabel);
            actions.Children.Add(dislikeAction);

            header.Children.Add(actions);

            // Advertisement
            AdControl = new Controls.AdControl();
            var adStack = new StackLayout();
            adStack.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasAdLoaded", source: AdControl));
            adStack.Children.Add(new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = Color.DimGray,
                FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label)),
                Text = "advertisement"
            });
            AdControl.SetBinding(Controls.AdControl.AdTypeProperty, "Ad.Type");
            AdControl.SetBinding(Controls.AdControl.AdSizeProperty, "Ad.Size");
            AdControl.SetBinding(Controls.AdControl.AdSourceProperty, "Ad.Source");
            AdControl.SetValue(Controls.AdControl.PublisherIdProperty, "");
            AdControl.SetBinding(Controls.AdControl.PlacementIdProperty, "Ad.PlacementId");
            adStack.Children.Add(AdControl);
            header.Children.Add(adStack);

            // Episodes / more like this menu
            MenuMore = new StackLayout
            {
                Spacing = 0,
                Margin = new Thickness(0, 20)
            };
            MenuMore.Children.Add(new BoxView
            {
                Margin = new Thickness(0),
                HeightRequest = 0.5,
                Color = Color.Gray
            });
            var menuRow = new StackLayout { Orientation = StackOrientation.Horizontal };

            MenuEpisodes = new StackLayout();
            MenuEpisodes.SetBinding(VisualElement.IsVisibleProperty, "HasTvSeasons");
            AddTouch(MenuEpisodes, "EpisodesCommand").Completed += TouchEff_OnCompleted_Episodes;
            HighLightEpisodes = new BoxView
            {
                HeightRequest = 3,
                Color = Color.Accent
            };
            MenuEpisodes.Children.Add(HighLightEpisodes);
            var episodesLabel = new Label { Padding = new Thickness(10, 5, 10, 5) };
            episodesLabel.SetBinding(Label.TextProperty, LocalizedBinding(StringKeys.Episodes));
            episodesLabel.SetDynamicResource(VisualElement.StyleProperty, "CaptionStyle");
            episodesLabel.FontAttributes = FontAttributes.Bold;
            MenuEpisodes.Children.Add(episodesLabel);
            menuRow.Children.Add(MenuEpisodes);

            MenuMoreLikeThis = new StackLayout();
            AddTouch(MenuMoreLikeThis, "MoreLikeThisCommand").Completed += TouchEff_OnCompleted_MoreLikeThis;
            HighLightMoreLikeThis = new BoxView
            {
                HeightRequest = 3,
                Color = Color.Transparent
            };
            MenuMoreLikeThis.Children.Add(HighLightMoreLikeThis);
            var moreLikeThisLabel = new Label
            {
                Padding = new Thickness(10, 5, 10, 5),
                FontAttributes = FontAttributes.Bold
            };
            moreLikeThisLabel.SetBinding(Label.TextProperty, LocalizedBinding(StringKeys.MoreLikeThis));
            moreLikeThisLabel.SetDynamicResource(VisualElement.StyleProperty, "CaptionStyle");
            MenuMoreLikeThis.Children.Add(moreLikeThisLabel);
            menuRow.Children.Add(MenuMoreLikeThis);

            MenuMore.Children.Add(menuRow);
            header.Children.Add(MenuMore);

            // Footer
            var footer = new StackLayout
            {
                Margin = new Thickness(5),
                Padding = new Thickness(10),
                Spacing = 0,
                HeightRequest = 20
            };
            footer.SetBinding(VisualElement.IsVisibleProperty, new Binding("CastErrorMsg", converter: FindResource<IValueConverter>("NotNullOrEmptyConverter")));
            var castErrorLabel = new Label { TextColor = Color.OrangeRed };
            castErrorLabel.SetBinding(Label.TextProperty, "CastErrorMsg");
            footer.Children.Add(castErrorLabel);

            // Main list
            MainColView = new CollectionView
            {
                ItemsLayout = LinearItemsLayout.Vertical,
                ItemSizingStrategy = ItemSizingStrategy.MeasureFirstItem,
                ItemTemplate = FindResource<DataTemplate>("TvEpisode"),
                EmptyView = emptyLabel,
                Header = header,
                Footer = footer
            };
            AbsoluteLayout.SetLayoutFlags(MainColView, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(MainColView, new Rectangle(0, 0, 1, 1));
            MainColView.SetBinding(ItemsView.ItemsSourceProperty, "CollectionItems");
            MainColView.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsBusy", converter: FindResource<IValueConverter>("InverseBoolConverter")));
            layout.Children.Add(MainColView);

            // Back button
            var backButton = new Grid();
            AbsoluteLayout.SetLayoutFlags(backButton, AbsoluteLayoutFlags.PositionProportional);
            AbsoluteLayout.SetLayoutBounds(backButton, new Rectangle(0, 0, 50, 50));
            AddTouch(backButton, "GoBack");
            backButton.Children.Add(new BoxView
            {
                CornerRadius = new CornerRadius(100),
                BackgroundColor = Color.Black,
                Opacity = 0.5
            });
            backButton.Children.Add(new Image
            {
                Source = ImageResource("left-arrow.png"),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                HeightRequest = 40,
                WidthRequest = 40
            });
            layout.Children.Add(backButton);

            // Home menu
            var homeMenu = new Picker
            {
                Margin = new Thickness(3),
                BackgroundColor = FindResource<Color>("Primary")
            };
            AbsoluteLayout.SetLayoutFlags(homeMenu, AbsoluteLayoutFlags.PositionProportional);
            AbsoluteLayout.SetLayoutBounds(homeMenu, new Rectangle(1, 0, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            homeMenu.SetBinding(Picker.TitleProperty, LocalizedBinding(StringKeys.Home));
            homeMenu.SetBinding(Picker.ItemsSourceProperty, "HomeMenuItems");
            homeMenu.SetBinding(Picker.SelectedIndexProperty, "HomeMenuSelectedIndex");
            var homeMenuBehavior = new EventToCommandBehavior { EventName = "SelectedIndexChanged" };
            homeMenuBehavior.SetBinding(EventToCommandBehavior.CommandProperty, "GoBackHomeCommand");
            homeMenu.Behaviors.Add(homeMenuBehavior);
            layout.Children.Add(homeMenu);

            // Busy indicator
            var fetchingLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                TextColor = Color.Gray
            };
            fetchingLabel.SetBinding(Label.TextProperty, LocalizedBinding(StringKeys.Fetching));
            fetchingLabel.SetBinding(VisualElement.IsVisibleProperty, "IsBusy");
            AbsoluteLayout.SetLayoutFlags(fetchingLabel, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(fetchingLabel, new Rectangle(0, 0, 1, 1));
            layout.Children.Add(fetchingLabel);

            layout.Children.Add(new Controls.ChromecastControl());

            Content = layout;
        }

        /// <summary>
        /// Page resources win over application resources; a key found in neither makes the
        /// application dictionary lookup throw, and a value of the wrong type fails the cast.
        /// </summary>
        private T FindResource<T>(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return (T)value;
            return (T)Application.Current.Resources[key];
        }

        private static ImageSource ImageResource(string source)
        {
            return (ImageSource)new ImageResourceExtension { Source = source }.ProvideValue(null);
        }

        private Binding LocalizedBinding(string key)
        {
            // The key string itself is the binding source and "." binds to it, so the converter
            // receives the key and returns the localized text without using the binding context.
            return new Binding(".", converter: FindResource<IValueConverter>("LocalizeStringConverter"), source: key);
        }

        /// <summary>
        /// Sets the effect's attached properties on the view and binds its command by path before
        /// attaching a new effect; returning the effect lets the tab menus hook its Completed
        /// event.
        /// </summary>
        private static TouchEff AddTouch(View view, string commandPath)
        {
            view.SetValue(TouchEff.NativeAnimationProperty, true);
            view.SetValue(TouchEff.NativeAnimationColorProperty, Color.DarkGray);
            view.SetBinding(TouchEff.CommandProperty, commandPath);
            var touch = new TouchEff();
            view.Effects.Add(touch);
            return touch;
        }

        private static StackLayout CreateActionStack(string commandPath)
        {
            var stack = new StackLayout
            {
                Margin = new Thickness(15, 20),
                Spacing = 1,
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.End
            };
            AddTouch(stack, commandPath);
            return stack;
        }

        private static Image CreateTintedIcon(string source)
        {
            var image = new Image
            {
                Source = ImageResource(source),
                WidthRequest = 30,
                HeightRequest = 30
            };
            // Tints each action icon gray so all the icons match whatever colors their images
            // have.
            image.Effects.Add(new TintImageEffect { TintColor = Color.Gray });
            return image;
        }
    }
}
