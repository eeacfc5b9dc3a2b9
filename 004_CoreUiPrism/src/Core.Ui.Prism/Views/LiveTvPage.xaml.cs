/*
 * Code-behind for a compiled XAML content page; its constructor just builds the markup-defined
 * view.
 */
using Core.Ui.Prism.Views.Controls;
using Prism.Navigation;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Core.Ui.Prism.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LiveTvPage : ContentPage
    {
        public LiveTvPage()
        {
            // Loads the compiled XAML, so elements named in markup stay null before this call.
            InitializeComponent();
        }
    }

}
