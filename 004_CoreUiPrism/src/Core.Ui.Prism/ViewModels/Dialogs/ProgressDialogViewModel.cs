/*
 * Backs a Prism progress dialog that shows a message taken from its parameters and closes itself
 * whenever CloseDialogEvent is published on the shared event aggregator.
 */
using Core.Domain;
using Core.Ui.Prism.Events;
using Prism.AppModel;
using Prism.Events;
using Prism.Mvvm;
using Prism.Services.Dialogs;
using System;

namespace Core.Ui.Prism.ViewModels.Dialogs
{
    public class ProgressDialogViewModel : BindableBase, IDialogAware, IAutoInitialize
    {
        private readonly IEventAggregator _ea;
        private readonly ILocalizedResource _resource;
        private string _message;

        public ProgressDialogViewModel(IEventAggregator ea, ILocalizedResource resource)
        {
            _ea = ea;
            _resource = resource;

            // Subscribed in the constructor so a publish from anywhere closes the dialog; the null
            // check tolerates a missing RequestClose listener.
            _ea.GetEvent<CloseDialogEvent>().Subscribe(() =>
            {
                RequestClose?.Invoke(null);
            });
        }

        /// <summary>
        /// Read from the "message" dialog parameter, which the attribute marks as required.
        /// </summary>
        [AutoInitialize("message", true)]
        public string Message
        {
            get => _message;
            set => SetProperty(ref _message, value);
        }

        public event Action<IDialogParameters> RequestClose;

        public bool CanCloseDialog() => true;

        public void OnDialogClosed()
        {
        }

        public void OnDialogOpened(IDialogParameters parameters) { }
    }
}
