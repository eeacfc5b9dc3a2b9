using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Core.Ui.Prism.Views.Controls
{
    /// <summary>
    /// If we need this to be focussable after page appears, we need to handle an <see cref="FocusRequestArgs"/> and request for it to focus again.
    /// For example, see OnFocusRequested in <see cref="TvShows"/>.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FocusableButton : Button
    {
        public FocusableButton()
        {
            InitializeComponent();
        }

        public static readonly BindableProperty IsInFocusProperty = BindableProperty.Create(nameof(IsInFocus), typeof(bool), typeof(FocusableButton), false, BindingMode.TwoWay);

        public bool IsInFocus
        {
            get => (bool) GetValue(IsInFocusProperty);
            set => SetValue(IsInFocusProperty, value);
        }


        private void FocusableButton_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(IsInFocus) && IsInFocus)
            {
                Focus();
            }
        }

        private void FocusableButton_OnUnfocused(object sender, FocusEventArgs e)
        {
            IsInFocus = false;
        }

        private void FocusableButton_OnFocused(object sender, FocusEventArgs e)
        {
            IsInFocus = true;
        }
    }
}
