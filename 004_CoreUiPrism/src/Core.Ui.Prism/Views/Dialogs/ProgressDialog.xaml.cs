/*
 * A Grid-based dialog view whose contents are defined in compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Core.Ui.Prism.Views.Dialogs
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProgressDialog : Grid
    {
        public ProgressDialog()
        {
            // Loads the XAML-defined children; without this call the grid stays empty.
            InitializeComponent();
        }
    }
}
