/*
 * Code-behind for an AbsoluteLayout template whose content is declared in compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Core.Ui.Prism.ViewModels;
using Core.Ui.Prism.Business;

namespace Core.Ui.Prism.Views.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TrackpadLiveItem : AbsoluteLayout
    {
		public TrackpadLiveItem ()
		{
			// Builds the child views from the paired XAML; without this call the layout stays
			// empty.
			InitializeComponent ();
		}
	}
}
