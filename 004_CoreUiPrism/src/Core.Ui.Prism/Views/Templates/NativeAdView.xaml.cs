/*
 * Content view whose XAML is compiled at build time; its constructor only loads that markup.
 */
using Core.Ui.Prism.Views.Controls;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Core.Ui.Prism.Views.Templates
{
    [XamlCompilation( XamlCompilationOptions.Compile )]
    public partial class NativeAdView : ContentView
    {
        public NativeAdView()
        {
            // Child elements declared in the XAML exist only after this call.
            InitializeComponent ();
        }
    }
}
