/*
 * Code-behind for a Xamarin.Forms page whose XAML is compiled at build time and loaded when the
 * page is constructed.
 */
using Core.Ui.Prism.ViewModels;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Core.Ui.Prism.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SubscriptionPage : ContentPage
    {
        public SubscriptionPage()
        {
            InitializeComponent();
        }
    }
}
