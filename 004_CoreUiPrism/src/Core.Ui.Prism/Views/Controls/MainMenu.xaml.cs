using Prism;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Core.Ui.Prism.Views.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainMenu : FlexLayout
    {
        public static readonly BindableProperty ActiveIndexProperty =
            BindableProperty.Create(
                propertyName: nameof(ActiveIndex),
                returnType: typeof(int),
                declaringType: typeof(MainMenu),
                defaultValue: -1,
                defaultBindingMode: BindingMode.OneTime,
                propertyChanged: (b, o, n) =>
                {
                    var c = b as MainMenu;
                    var t = (int)n;

                    c.Highlight0.Color = t == 0 ? Color.Accent : Color.Transparent;
                    c.Highlight1.Color = t == 1 ? Color.Accent : Color.Transparent;
                    c.Highlight2.Color = t == 2 ? Color.Accent : Color.Transparent;

                    c.Nav0.IsEnabled = t != 0;
                    c.Nav1.IsEnabled = t != 1;
                    c.Nav2.IsEnabled = t != 2;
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
