/*
 * Xamarin.Forms page whose constructor only builds the layout declared in its XAML.
 */
using Xamarin.Forms;
using Core.Ui.Prism.Views.Controls;
using Core.Ui.Prism.Business;

namespace Core.Ui.Prism.Views
{
    public partial class OndemandPage : ContentPage
    {
        public OndemandPage()
        {
            // Named XAML elements stay null until this runs.
            InitializeComponent();
        }
    }
}
