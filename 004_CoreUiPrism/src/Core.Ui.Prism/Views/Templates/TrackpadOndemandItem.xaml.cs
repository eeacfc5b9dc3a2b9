using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace Core.Ui.Prism.Views.Templates
{
    public partial class TrackpadOndemandItem
    {
        public static readonly BindableProperty OnAdSelectCommandProperty = BindableProperty.Create("OnSelectCommand", typeof(ICommand), typeof(TrackpadOndemandItem));

        public ICommand OnSelectCommand
        {
            get => (ICommand) GetValue(OnAdSelectCommandProperty);
            set => SetValue(OnAdSelectCommandProperty, value);
        }

        public TrackpadOndemandItem()
        {
            InitializeComponent();
        }

        void FocusArea_OnClicked(object sender, EventArgs e)
        {
            this.Focus();
        }
    }
}
