/*
 * A bindable view model with no state, commands or constructor logic.
 */
using Prism.Mvvm;

namespace Core.Ui.Prism.ViewModels
{
    public class TestPageViewModel : BindableBase
    {

        public TestPageViewModel()
        {
        }
    }
}
