/*
 * Builds in code the cell shown for each related catalog item on the VOD detail page: a padded
 * vertical stack holding a thumbnail and a one-line title. Tapping the cell runs the page view
 * model's RelatedItemSelected command with the tapped item as its parameter. CreateCatalogItemView
 * turns the template into an actual view, and the template property builds a new DataTemplate on
 * every access.
 */
using Core.Domain;
using Core.Ui.Prism.Business;
using Core.Ui.Prism.ViewModels;
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using Prism.Navigation;
using Xamarin.Forms;

namespace Core.Ui.Prism.Views
{
    public partial class VodDetailPage : ContentPage, INavigationAware
    {
        /// <summary>
        /// Each call reads the property, so a new template is built and its content created once.
        /// </summary>
        private object CreateCatalogItemView() => MoreLikeThisDetailTemplate.CreateContent();

        DataTemplate MoreLikeThisDetailTemplate => new DataTemplate(() =>
        {
            // The background comes from the page's own PrimaryDark resource when it has one, and
            // otherwise from the application's resources.
            var container = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Spacing = 0,
                Padding = new Thickness(10),
                BackgroundColor = (Color)(Resources.TryGetValue("PrimaryDark", out var primaryDark)
                    ? primaryDark
                    : Application.Current.Resources["PrimaryDark"]),
                Effects =
                    {
                        new TouchEffect.TouchEff()
                    }
            };
            container.SetValue(TouchEffect.TouchEff.NativeAnimationProperty, true);
            container.SetValue(TouchEffect.TouchEff.NativeAnimationColorProperty, Color.DarkGray);
            // The cell's BindingContext is the item, so the command is found on the nearest
            // ancestor whose BindingContext is a VodDetailPageViewModel.
            container.SetBinding(TouchEffect.TouchEff.CommandProperty, new Binding
            {
                Source = new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(VodDetailPageViewModel)),
                Path = nameof(VodDetailPageViewModel.RelatedItemSelected)
            });
            // The "." path passes the whole bound item as the command parameter.
            container.SetBinding(TouchEffect.TouchEff.CommandParameterProperty, new Binding("."));

            var cachedImage = new CachedImage
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 100,
                HeightRequest = 150,
                DownsampleToViewSize = true,
                Aspect = Aspect.AspectFill
            };
            cachedImage.SetBinding(CachedImage.SourceProperty, new Binding {Path = nameof(CatalogItem.ThumbUrl)});

            // The label is input-transparent so that taps on the title still reach the container's
            // touch effect.
            var label = new Label
            {
                InputTransparent = true,
                Opacity = 0.6,
                MaxLines = 1,
                Padding = new Thickness(5),
                LineBreakMode = LineBreakMode.TailTruncation,
                HorizontalTextAlignment = TextAlignment.Center
            };
            label.SetBinding(Label.TextProperty, new Binding {Path = nameof(CatalogItem.Title)});

            // The image is added before the label, so it sits above the title.
            container.Children.Add(cachedImage);
            container.Children.Add(label);

            return container;
        });
    }
}
