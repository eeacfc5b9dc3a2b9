/*
 * Backs the login page. Each provider command runs a browser-based external login, exchanges the
 * returned token with the app service for access and refresh tokens, stores both, publishes a
 * successful login and navigates back. IsBusy is raised for the attempt and lowered only on
 * failure; a failure is also sent to crash tracking and shown in an alert. Two more commands open
 * the configured privacy and help pages.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Core.Domain;
using Core.Domain.Constants;
using Core.Domain.Models;
using Core.Ui.Prism.Events;
using Core.Ui.Prism.Localization;
using Microsoft.AppCenter.Crashes;
using Prism.Commands;
using Prism.Events;
using Prism.Navigation;
using Prism.Services;
using Prism.Services.Dialogs;
using Xamarin.Essentials;

namespace Core.Ui.Prism.ViewModels
{
    public class LoginPageViewModel : ViewModelBase
    {
        private readonly IEventAggregator _ea;
        private readonly IPageDialogService _dlg;

        private bool _isBusy;

        public LoginPageViewModel(INavigationService navigationService, IAppService svcApp, ICatalogService svcCatalog,
            IEventAggregator ea, ILocalizedResource localResource, IPageDialogService dlg, IDialogService svcDlg)
            : base(navigationService, svcApp, svcCatalog, ea, localResource, dlg, svcDlg)
        {
            _ea = ea;
            _dlg = dlg;

            LoginFacebookCommand = new DelegateCommand(async () => await Login(Loginprovider.Facebook));
            LoginGoogleCommand = new DelegateCommand(async () => await Login(Loginprovider.Google));
            ShowPrivacyCommand = new DelegateCommand(async () => await Browser.OpenAsync(SvcApp.GetAppConfig().WebPrivacyUrl));
            ThirdPartyWebCommand = new DelegateCommand(async () => await Browser.OpenAsync(SvcApp.GetAppConfig().WebHelpUrl));
        }

        public bool IsBusy { get => _isBusy; set => SetProperty(ref _isBusy, value); }

        public ICommand LoginFacebookCommand { get; }
        public ICommand LoginGoogleCommand { get; }
        public ICommand ShowPrivacyCommand { get; }
        public ICommand ThirdPartyWebCommand { get; }

        private async Task Login(Loginprovider provider)
        {
            IsBusy = true;

            try
            {
                // The client id sent with the sign-in depends on the device idiom: TV devices use
                // the TV client id, and all others use the app client id.
                var clientId = DeviceInfo.Idiom == DeviceIdiom.TV ? AppConstants.AndroidTvClientId : AppConstants.AndroidAppClientId;
                // The external-login path carries the provider name. The second URI is the app's
                // callback; the authenticator completes when the browser is redirected there, and
                // its access token is what SignIn exchanges.
                var authResult = await WebAuthenticator.AuthenticateAsync(
                    new Uri(SvcApp.GetAppConfig().GetAbsoluteIdentityUrl($"/account/externallogin?provider={provider}")),
                    new Uri("streamapp://streamapp.example/signin"));

                var signinResult = await SvcApp.SignIn(await GetApiRequestParams(), provider, authResult.AccessToken, clientId);
                // The access token goes to the app service, and the refresh token goes to secure
                // storage under its constant key; both happen before the login event is published.
                await SvcApp.SaveAccessToken(signinResult.AccessToken);
                await SecureStorage.SetAsync(AppConstants.RefreshTokenStoreKey, signinResult.RefreshToken);

                _ea.GetEvent<LoginEvent>().Publish(true);
                // IsBusy is left true on success because the page is being left.
                await NavigationService.GoBackAsync();
            }
            catch (Exception e)
            {
                Crashes.TrackError(e);
                IsBusy = false;
                await _dlg.DisplayAlertAsync(LocalResource.GetString("SignIn"), LocalResource.GetString("ThereWasAnError"),
                    LocalResource.GetString(StringKeys.Ok));
            }
        }
    }
}
