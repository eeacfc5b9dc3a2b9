/*
 * Partial code-behind whose constructor builds the view from its compiled XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Core.Ui.Prism.Views.Templates;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class BannerAdView
{
	public BannerAdView()
	{
		InitializeComponent();
	}
}
