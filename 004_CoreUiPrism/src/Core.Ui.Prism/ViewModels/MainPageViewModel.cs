/*
 * Declares the main page's view model, which gets Prism property-change notification from
 * BindableBase and adds no state or commands.
 */
using Core.Domain;
using Core.Ui.Prism.Events;
using Prism.AppModel;
using Prism.Commands;
using Prism.Common;
using Prism.Events;
using Prism.Mvvm;
using Prism.Navigation;
using Prism.Services;

namespace Core.Ui.Prism.ViewModels
{
    public class MainPageViewModel : BindableBase
    {
        /// <summary>
        /// Needs no arguments, so it can be constructed without any dependencies.
        /// </summary>
        public MainPageViewModel()
        {

        }
    }
}
