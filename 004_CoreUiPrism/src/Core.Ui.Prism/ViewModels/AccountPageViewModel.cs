/*
 * Backs the account page: it keeps the signed-in name, the sign-in and premium flags and a
 * language label current, and offers commands for sign-in, sign-out, premium, language choice,
 * contact and the privacy page. Login and token-refresh events arrive on the publisher's thread
 * and refresh the profile from the app service. A confirmed sign-out publishes a failed login,
 * which this view model also handles. Choosing a language updates both the resource culture and
 * the string markup extension before the label is rebuilt.
 */
using System.Linq;
using System.Windows.Input;
using Core.Domain;
using Core.Ui.Prism.Events;
using Core.Ui.Prism.Localization;
using Core.Ui.Prism.MarkupExtensions;
using Prism.Commands;
using Prism.Events;
using Prism.Navigation;
using Prism.Services;
using Prism.Services.Dialogs;
using Xamarin.Essentials;

namespace Core.Ui.Prism.ViewModels
{
    public class AccountPageViewModel : ViewModelBase
    {
        private readonly IEventAggregator _ea;
        private readonly IPageDialogService _dlg;

        private string _username;
        private string _language;
        private bool _isSignedIn, _isPremium;

        public AccountPageViewModel(INavigationService navigationService, IAppService svcApp, ICatalogService svcCatalog,
            IEventAggregator ea, ILocalizedResource localResource, IPageDialogService dlg, IDialogService svcDlg)
            : base(navigationService, svcApp, svcCatalog, ea, localResource, dlg, svcDlg)
        {
            _ea = ea;
            _dlg = dlg;

            // A true login re-reads the profile; a false one clears the three fields directly
            // without asking the app service.
            _ea.GetEvent<LoginEvent>().Subscribe(success =>
            {
                if (success)
                {
                    UpdateProfile();
                }
                else
                {
                    Username = null;
                    IsSignedIn = false;
                    IsPremium = false;
                }
            }, ThreadOption.PublisherThread);

            // The event's flag is ignored: every token refresh re-reads the profile and the
            // premium state.
            _ea.GetEvent<TokenRefreshedEvent>().Subscribe(success => UpdateProfile(), ThreadOption.PublisherThread);

            SignInCommand = new DelegateCommand(async () => await NavigationService.NavigateAsync("LoginPage"));

            SignOutCommand = new DelegateCommand(async () =>
            {
                if (await _dlg.DisplayAlertAsync(AppResources.Confirm,
                    AppResources.ConfirmLogout, AppResources.Yes, AppResources.No))
                {
                    await SignOut();

                    _ea.GetEvent<LoginEvent>().Publish(false);
                }
            });

            GetPremiumCommand = new DelegateCommand(async () => await GotoSubscription());

            LanguageCommand = new DelegateCommand(async () =>
            {
                var cultures = LocalResource.GetAvailableCultures();
                var selected = await _dlg.DisplayActionSheetAsync(LocalResource.GetString(StringKeys.Language),
                    LocalResource.GetString(StringKeys.Cancel), null, cultures.Select(x => x.cultureName).ToArray());

                // A choice that matches no culture name, as cancel does, yields the default
                // element. Its culture is null, so the command returns without changing anything.
                var culture = cultures.FirstOrDefault(x => x.cultureName == selected).culture;
                if (culture == null) return;

                LocalResource.SetCulture(culture);
                StringResourceExtension.Language = culture;
                UpdateLanguage();
            });

            MessageUsCommand = new DelegateCommand(async () => await MessageUs());

            ShowPrivacyCommand = new DelegateCommand(async () => await Browser.OpenAsync(SvcApp.GetAppConfig().WebPrivacyUrl));

            // Initial fill, so the page is correct before any login or refresh event arrives.
            UpdateProfile();
            UpdateLanguage();
        }

        public string Username { get => _username; set => SetProperty(ref _username, value); }
        public bool IsSignedIn { get => _isSignedIn; set => SetProperty(ref _isSignedIn, value); }
        public bool IsPremium { get => _isPremium; set => SetProperty(ref _isPremium, value); }
        public string Language { get => _language; set => SetProperty(ref _language, value); }

        public ICommand SignInCommand { get; }
        public ICommand SignOutCommand { get; }
        public ICommand GetPremiumCommand { get; }
        public ICommand LanguageCommand { get; }
        public ICommand MessageUsCommand { get; }
        public ICommand ShowPrivacyCommand { get; }

        private void UpdateProfile()
        {
            // A null profile means signed out: the name becomes null and IsSignedIn false. Premium
            // is asked of the service separately.
            var profile = SvcApp.GetProfile();
            Username = profile?.Name;
            IsSignedIn = profile != null;
            IsPremium = SvcApp.IsPremiumUser();
        }

        private void UpdateLanguage()
        {
            // Example: with a "Language" string of "Language" and a current culture named
            // "English", the label reads "Language: English".
            Language = $"{LocalResource.GetString(StringKeys.Language)}: {LocalResource.GetCurrentCulture().cultureName}";
        }
    }
}
