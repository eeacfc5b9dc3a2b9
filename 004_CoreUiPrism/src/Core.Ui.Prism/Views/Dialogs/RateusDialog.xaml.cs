/*
 * Code-behind for a Grid whose contents are declared in XAML, loaded when it is constructed.
 */
#pragma warning disable RCS1213, IDE1006
namespace Core.Ui.Prism.Views.Dialogs
{
    [Xamarin.Forms.Xaml.XamlCompilation(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class RateusDialog : Xamarin.Forms.Grid
    {
        public RateusDialog ()
		{
			// Without this call the grid stays empty and its named elements stay null.
			InitializeComponent ();
		}
    }
}
