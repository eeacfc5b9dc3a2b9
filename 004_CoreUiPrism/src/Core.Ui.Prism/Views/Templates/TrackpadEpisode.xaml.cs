/*
 * Code-behind for an AbsoluteLayout template whose content is defined in compiled XAML.
 */
using Core.Ui.Prism.ViewModels.TV;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Core.Ui.Prism.Views.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TrackpadEpisode : AbsoluteLayout
    {
        public TrackpadEpisode()
        {
            // Builds the children declared in the paired XAML; without it the layout stays empty.
            InitializeComponent();
        }
    }
}
