/*
 * Sits at the bottom-right of a parent AbsoluteLayout, sized to fit, and hosts a ChromecastDialog
 * as its only content.
 */
using Core.Ui.Prism.Views.Dialogs;
using Xamarin.Forms;

namespace Core.Ui.Prism.Views.Controls
{
    public class ChromecastControl : ContentView
    {
        public ChromecastControl()
        {
            AbsoluteLayout.SetLayoutFlags(this, AbsoluteLayoutFlags.PositionProportional);
            AbsoluteLayout.SetLayoutBounds(this, new Rectangle(1, 1, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            Content = new ChromecastDialog();
        }
    }
}
