/*
 * A three-entry menu whose ActiveIndex property marks one entry: setting it accents that entry's
 * highlight and disables its navigation control, while the other two stay transparent and enabled.
 */
using Prism;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Core.Ui.Prism.Views.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainMenu : FlexLayout
    {
        /// <summary>
        /// The default of -1 matches no entry, and the callback runs only when the value changes,
        /// so an unset menu keeps whatever the XAML gives the highlights and controls. With
        /// OneTime, a binding supplies the value once.
        /// </summary>
        public static readonly BindableProperty ActiveIndexProperty =
            BindableProperty.Create(
                propertyName: nameof(ActiveIndex),
                returnType: typeof(int),
                declaringType: typeof(MainMenu),
                defaultValue: -1,
                defaultBindingMode: BindingMode.OneTime,
                propertyChanged: (b, o, n) =>
                {
                    var menu = b as MainMenu;
                    var activeIndex = (int)n;

                    menu.Highlight0.Color = activeIndex == 0 ? Color.Accent : Color.Transparent;
                    menu.Highlight1.Color = activeIndex == 1 ? Color.Accent : Color.Transparent;
                    menu.Highlight2.Color = activeIndex == 2 ? Color.Accent : Color.Transparent;

                    // Any index outside 0 to 2 leaves every control enabled and no highlight
                    // accented.
                    menu.Nav0.IsEnabled = activeIndex != 0;
                    menu.Nav1.IsEnabled = activeIndex != 1;
                    menu.Nav2.IsEnabled = activeIndex != 2;
                });

        public int ActiveIndex
        {
            get => (int) GetValue(ActiveIndexProperty);
            set => SetValue(ActiveIndexProperty, value);
        }

        public MainMenu()
        {
            InitializeComponent();
        }
    }
}
