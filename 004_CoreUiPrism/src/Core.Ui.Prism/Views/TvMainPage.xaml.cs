/*
 * Code-behind for a Xamarin.Forms page that compiles its XAML and supplies methods creating fresh
 * item views for live, on-demand and content-group templates.
 */
using Core.Ui.Prism.Views.Templates;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Core.Ui.Prism.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TvMainPage : ContentPage
    {
        public TvMainPage ()
        {
            InitializeComponent ();
        }

        private object LoadLiveTemplate() => new TrackpadLiveItem();

        private object LoadOndemandTemplate() => new TrackpadOndemandItem();

        private object LoadContentGroupTemplate()
        {
            // Re-parses the TvMainPage XAML into a throwaway page sharing these resources.
            var group = new ContentPage { Resources = Resources }.LoadFromXaml(typeof(TvMainPage));
            var view = group.Content;
            // Detaches the view so another container can adopt it.
            group.Content = null;
            return view;
        }
    }
}
