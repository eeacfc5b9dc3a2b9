/*
 * Code-behind for a Xamarin.Forms page: the constructor builds the compiled XAML, and a
 * touch-completed handler rearranges MainColView into a grid.
 */
using Core.Ui.Prism.ViewModels;
using TouchEffect.EventArgs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Core.Ui.Prism.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TvShowDetailPage : ContentPage
    {
        public TvShowDetailPage()
        {
            // Must run first, because it creates the named elements such as MainColView that the
            // handler uses.
            InitializeComponent();
        }

        private void TouchEff_OnCompleted(VisualElement sender, TouchCompletedEventArgs args)
        {
            // Every completed touch assigns a new three-column vertical grid with 4-unit gaps,
            // replacing MainColView's current layout.
            MainColView.ItemsLayout = new GridItemsLayout(3, ItemsLayoutOrientation.Vertical)
            {
                HorizontalItemSpacing = 4,
                VerticalItemSpacing = 4,
            };
        }
    }
}
