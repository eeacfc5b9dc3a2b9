/*
 * Backs a Prism dialog whose AccessToken and IsForCast are filled from dialog parameters.
 * CloseCommand asks the dialog service to dismiss it. GetPremiumCommand opens an account login
 * page in the system browser, passing the token and a subscription return address.
 */
using Prism.AppModel;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Services.Dialogs;
using System;
using System.Net;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace Core.Ui.Prism.ViewModels.Dialogs
{
    public class PremiumContentDialogViewModel : BindableBase, IDialogAware, IAutoInitialize
    {
        private string _accessToken;
        private bool _isCast;

        public PremiumContentDialogViewModel()
        {
            CloseCommand = new DelegateCommand(() => RequestClose.Invoke(null));
            // The async lambda runs fire-and-forget, so the command returns before the browser has
            // opened.
            GetPremiumCommand = new DelegateCommand(async () => await GotoSubscription());
        }

        protected async Task GotoSubscription()
        {
            // Encoded so its ':' and '/' characters survive as part of a single query value.
            var returnUrl = WebUtility.UrlEncode("https://www.streaming.example/subscription/intro");
            var url =  $"https://account.streaming.example/account/loginfromapp?accessToken={AccessToken}&returnUrl={returnUrl}";
            await Browser.OpenAsync(url);
        }

        /// <summary>
        /// Filled by Prism's auto-initialization from the "accessToken" dialog parameter.
        /// </summary>
        [AutoInitialize("accessToken")]
        public string AccessToken
        {
            get => _accessToken;
            set => SetProperty(ref _accessToken, value);
        }

        [AutoInitialize("isForCast")]
        public bool IsForCast
        {
            get => _isCast;
            set => SetProperty(ref _isCast, value);
        }

        public DelegateCommand CloseCommand { get; }

        public DelegateCommand GetPremiumCommand { get; }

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
