/*
 * Code-behind for a compiled-XAML page, with a helper that builds a separate copy of this page's
 * XAML content and returns it as a standalone view.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Core.Ui.Prism.ViewModels;
using Prism.Navigation;

namespace Core.Ui.Prism.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VodDetailPage : ContentPage, INavigationAware, INavigatedAware
    {
        public VodDetailPage()
        {
            InitializeComponent();
        }

        private object CreateYoutubeItemView()
        {
            var row = new ContentPage().LoadFromXaml(typeof(VodDetailPage));
            var view = row.Content;
            // Clearing Content detaches the view from the temporary page so it can be placed under
            // another parent.
            row.Content = null;
            return view;
        }
     }
}
