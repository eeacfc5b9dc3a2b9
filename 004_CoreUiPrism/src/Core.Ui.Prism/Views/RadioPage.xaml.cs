/*
 * Xamarin.Forms page whose constructor only loads its layout from XAML.
 */
using System.Dynamic;
using Core.Ui.Prism.Business;
using Core.Ui.Prism.Localization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Core.Ui.Prism.Views
{
    public partial class RadioPage : ContentPage
    {
        public RadioPage()
        {
            // Builds the controls declared in XAML; without it the page stays empty.
            InitializeComponent();
        }
    }
}
