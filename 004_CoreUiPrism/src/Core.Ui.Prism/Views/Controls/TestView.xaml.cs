/*
 * XAML-compiled content view whose constructor only loads its markup through InitializeComponent.
 */
using Xamarin.Forms;

using Xamarin.Forms.Xaml;

namespace Core.Ui.Prism.Views.Controls
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TestView : ContentView
	{
		public TestView ()
		{
			InitializeComponent ();
		}
	}
}
