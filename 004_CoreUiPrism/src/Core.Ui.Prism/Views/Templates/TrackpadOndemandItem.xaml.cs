/*
 * Xamarin.Forms code-behind that exposes a bindable command property and moves focus onto the item
 * when its click handler runs.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace Core.Ui.Prism.Views.Templates
{
    public partial class TrackpadOndemandItem
    {
        /// <summary>
        /// No default value is given, so OnSelectCommand stays null until set or bound.
        /// </summary>
        public static readonly BindableProperty OnSelectCommandProperty = BindableProperty.Create("OnSelectCommand", typeof(ICommand), typeof(TrackpadOndemandItem));

        public ICommand OnSelectCommand
        {
            get => (ICommand) GetValue(OnSelectCommandProperty);
            set => SetValue(OnSelectCommandProperty, value);
        }

        public TrackpadOndemandItem()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Focuses the whole item, not the clicked sender.
        /// </summary>
        void FocusArea_OnClicked(object sender, EventArgs e)
        {
            this.Focus();
        }
    }
}
