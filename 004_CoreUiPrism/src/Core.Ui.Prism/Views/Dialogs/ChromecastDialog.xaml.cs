/*
 * Code-behind for a dialog view whose XAML layout is compiled at build time.
 */
using Xamarin.Forms.Xaml;

namespace Core.Ui.Prism.Views.Dialogs
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChromecastDialog
    {
        public ChromecastDialog()
        {
            // Builds the XAML-declared elements, which don't exist before this call.
            InitializeComponent();
        }
    }
}
