/*
 * Backs the rate-app dialog, which offers three choices, and each one closes it. Closing removes
 * the stored first-launch date and launch count, so tracking starts again. Rating the app and
 * declining both store a "dontask" flag, and rating also opens the store page first.
 */
using Prism.AppModel;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Services.Dialogs;
using System;
using Xamarin.Essentials;

namespace Core.Ui.Prism.ViewModels.Dialogs
{
    public class RateusDialogViewModel : BindableBase, IDialogAware, IAutoInitialize
    {
        public RateusDialogViewModel()
        {
            CloseCommand = new DelegateCommand(() => {
                // Removing both keys makes any later prompt rely on fresh launch tracking.
                Preferences.Remove("firstlaunch_date");
                Preferences.Remove("launch_count");
                RequestClose(null);
            });

            RateAppCommand = new DelegateCommand(async () =>
            {
                // The flag is set before the browser opens, so it is stored even if opening the
                // page fails.
                Preferences.Set("dontask", true);
                await Browser.OpenAsync("http://play.google.com/store/apps/details?id=com.example.castapp");
                RequestClose(null);
            });

            DontAskCommand = new DelegateCommand(() =>
            {
                Preferences.Set("dontask", true);
                RequestClose(null);
            });
        }

        public DelegateCommand CloseCommand { get; }

        public DelegateCommand DontAskCommand { get; }

        public DelegateCommand RateAppCommand { get; }

        public event Action<IDialogParameters> RequestClose;

        public bool CanCloseDialog() => true;

        public void OnDialogClosed()
        {
        }

        public void OnDialogOpened(IDialogParameters parameters)
        {
            
        }
    }
}
