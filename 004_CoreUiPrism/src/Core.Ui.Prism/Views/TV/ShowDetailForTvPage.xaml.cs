/*
 * Xamarin.Forms page whose content is defined in XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Core.Ui.Prism.Views.TV
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ShowDetailForTvPage : ContentPage
	{
		/// <summary>
		/// Builds the XAML-declared controls; without this call the page stays empty.
		/// </summary>
		public ShowDetailForTvPage() => InitializeComponent();
	}
}
