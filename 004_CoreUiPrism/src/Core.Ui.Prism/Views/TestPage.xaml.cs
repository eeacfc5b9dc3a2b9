/*
 * Code-behind for a Xamarin.Forms page that loads its XAML-defined layout when constructed.
 */
using Core.Ui.Prism.Business;
using Core.Ui.Prism.ViewModels;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Core.Ui.Prism.Views
{
    public partial class TestPage : ContentPage
    {
        public TestPage()
        {
            InitializeComponent();
        }
    }
}
