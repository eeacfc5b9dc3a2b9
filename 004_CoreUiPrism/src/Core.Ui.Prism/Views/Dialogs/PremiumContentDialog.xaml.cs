/*
 * Grid-based dialog view whose layout comes from its paired XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Core.Ui.Prism.Views.Dialogs
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PremiumContentDialog : Grid
    {
        public PremiumContentDialog()
        {
            // Loads the XAML-declared children into this grid.
            this.InitializeComponent();
        }
    }
}
