/*
 * Builds in code the view for one TV episode: a backdrop thumbnail with a play overlay on the
 * left, title and runtime on the right, and the overview text underneath. Its labels and image
 * bind to the episode as BindingContext, while tapping the thumbnail area runs the PlayEpisode
 * command of the enclosing VodDetailPageViewModel with the episode as the parameter.
 */
using Core.Ui.Prism.MarkupExtensions;
using Core.Ui.Prism.ViewModels;
using FFImageLoading.Forms;
using Prism.Navigation;
using TouchEffect;
using Xamarin.Forms;

namespace Core.Ui.Prism.Views
{

    public partial class VodDetailPage : ContentPage, INavigationAware
    {
        #region View Template

        /// <summary>
        /// Each call builds a fresh view tree, so no controls are shared between episodes.
        /// </summary>
        private object CreateTvEpisodeView() => BuildTvEpisodeView();

        private object BuildTvEpisodeView()
        {
            // 200x113 is close to 16:9 (200 / 113 ≈ 1.77); the image is decoded at that size and
            // cropped to fill it.
            var backdrop = new CachedImage
            {
                WidthRequest = 200,
                HeightRequest = 113,
                DownsampleToViewSize = true,
                Aspect = Aspect.AspectFill
            };
            backdrop.SetBinding(CachedImage.SourceProperty, "BackdropUrl");

            // Children share one grid cell, so later children draw on top: backdrop, then the
            // half-transparent circle, then the play icon.
            var playEpisodeArea = new Grid
            {
                Children =
                {
                    backdrop,
                    new Frame
                    {
                        BorderColor = Color.WhiteSmoke,
                        BackgroundColor = Color.Black,
                        VerticalOptions = LayoutOptions.Center,
                        HorizontalOptions = LayoutOptions.Center,
                        HasShadow = true,
                        CornerRadius = 100,
                        WidthRequest = 15,
                        HeightRequest = 15,
                        Opacity = 0.5
                    },
                    new Image
                    {
                        VerticalOptions = LayoutOptions.Center,
                        HorizontalOptions = LayoutOptions.Center,
                        WidthRequest = 20,
                        HeightRequest = 20,
                        Source = (ImageSource)new ImageResourceExtension { Source = "ic_play.png" }.ProvideValue(null)
                    }
                }
            };
            Grid.SetColumn(playEpisodeArea, 0);
            // The native touch feedback shows a dark gray highlight on tap.
            playEpisodeArea.SetValue(TouchEff.NativeAnimationProperty, true);
            playEpisodeArea.SetValue(TouchEff.NativeAnimationColorProperty, Color.DarkGray);
            // The row's own BindingContext is the episode, so the command is looked up on the
            // nearest ancestor whose BindingContext is a VodDetailPageViewModel.
            playEpisodeArea.SetBinding(TouchEff.CommandProperty,
                new Binding("PlayEpisode", source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(VodDetailPageViewModel))));
            // "." passes the whole episode object, not one of its properties.
            playEpisodeArea.SetBinding(TouchEff.CommandParameterProperty, new Binding("."));

            var title = new Label { MaxLines = 2 };
            title.SetBinding(Label.TextProperty, "Title");

            var runtime = new Label
            {
                MaxLines = 1,
                TextColor = Color.DimGray
            };
            // The converter comes from application resources when the view is built; if that
            // resource is not an IValueConverter, the cast gives null and the raw Runtime value is
            // shown.
            runtime.SetBinding(Label.TextProperty,
                new Binding("Runtime", converter: Application.Current.Resources["HumanRuntimeConverter"] as IValueConverter));

            var details = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                Children =
                {
                    title,
                    runtime
                }
            };
            Grid.SetColumn(details, 1);

            // Long overviews wrap at word boundaries and stop after four lines.
            var overview = new Label
            {
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                MaxLines = 4,
                LineBreakMode = LineBreakMode.WordWrap
            };
            overview.SetBinding(Label.TextProperty, "Overview");

            return new StackLayout
            {
                Padding = new Thickness(7, 15),
                Children =
                {
                    new Grid
                    {
                        // Two equal star columns split the width in half, so the 200-wide backdrop
                        // request can be narrowed by its column.
                        ColumnDefinitions =
                        {
                            new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                            new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                        },
                        Children =
                        {
                            playEpisodeArea,
                            details
                        }
                    },
                    overview
                }
            };
        }
        #endregion
    }
}
