/*
 * Switches the page's collection between a vertical episode list and a three-column item grid,
 * driven by two tap handlers and by navigation parameters. Each choice disables its own tab, swaps
 * template and layout, and highlights its bar.
 */
using Core.Ui.Prism.ViewModels;
using Prism.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TouchEffect.EventArgs;

namespace Core.Ui.Prism.Views
{
	public partial class VodDetailPage : ContentPage, INavigationAware
	{
		private void TouchEff_OnCompleted_Episodes(VisualElement sender, TouchCompletedEventArgs args)
		{
			UpdateMenuView(0);
		}

		private void TouchEff_OnCompleted_MoreLikeThis(VisualElement sender, TouchCompletedEventArgs args)
		{
			UpdateMenuView(1);
		}
		
		private void UpdateMenuView(int selectedMenuIdx)
		{
			// Disabling the active tab means tapping it again does nothing. An index other than 0
			// or 1 enables both tabs, keeps the current template and layout, and clears both
			// highlights.
			MenuEpisodes.IsEnabled = selectedMenuIdx != 0;
			MenuMoreLikeThis.IsEnabled = selectedMenuIdx != 1;

			if(selectedMenuIdx == 0)
			{	
				MainColView.ItemTemplate = TvEpisodeTemplate;
				MainColView.ItemsLayout = new LinearItemsLayout(ItemsLayoutOrientation.Vertical)
				{
					ItemSpacing = 4,
				};
			}
			else if(selectedMenuIdx == 1)
			{
				MainColView.ItemTemplate = CatalogItemTemplate;
				MainColView.ItemsLayout = new GridItemsLayout(3, ItemsLayoutOrientation.Vertical)
				{
					HorizontalItemSpacing = 4,
					VerticalItemSpacing = 4,
				};
			}

			HighLightEpisodes.Color = (selectedMenuIdx == 0) ? Color.Accent : Color.Transparent;
			HighLightMoreLikeThis.Color = (selectedMenuIdx == 1) ? Color.Accent : Color.Transparent;
		}

		public void OnNavigatedFrom(INavigationParameters parameters)
		{
		}

		public void OnNavigatedTo(INavigationParameters parameters)
		{
			// Flags are checked in order and the first match wins. With no match, the page keeps
			// its markup defaults.
			if (parameters.TryGetValue("isYoutube", out bool isYoutube) && isYoutube)
			{
				// Only the template changes here, so the current items layout stays as it was.
				MainColView.ItemTemplate = YoutubeItemTemplate;
				MenuMoreLikeThis.IsEnabled = false;
				HighLightMoreLikeThis.Color = Color.Accent;
				return;
			}
			if (parameters.TryGetValue("isMovie", out bool isMovie) && isMovie)
			{
				UpdateMenuView(1);
				return;
			}
			// A missing key does not switch views; only an explicit false does.
			if (parameters.TryGetValue("hasTvSeasons", out bool hasTvSeasons) && !hasTvSeasons)
			{
				UpdateMenuView(1);
				return;
			}
		}
	}
}
