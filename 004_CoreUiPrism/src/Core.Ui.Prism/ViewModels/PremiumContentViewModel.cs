/*
 * Shows an error message with one action button. Prism's auto-initialization fills the message,
 * button label and app-store flag from the navigation parameters "error", "btn_label" and
 * "enable_appstore_link". On each press, the command reads the flag and either opens the
 * configured app-store URL or navigates back.
 */
using Core.Domain;
using Core.Ui.Prism.Localization;
using Prism.AppModel;
using Prism.Commands;
using Prism.Events;
using Prism.Navigation;
using Prism.Services;
using System.Windows.Input;
using Xamarin.Essentials;

namespace Core.Ui.Prism.ViewModels
{
    public class PremiumContentViewModel : ViewModelBase, IAutoInitialize
    {

        public PremiumContentViewModel(INavigationService navigationService, IAppService svcApp,
            ICatalogService svcCatalog, IEventAggregator ea, ILocalizedResource localResource, IPageDialogService dlg, global::Prism.Services.Dialogs.IDialogService svcDlg) : base(navigationService, svcApp, svcCatalog, ea, localResource, dlg, svcDlg)
        {
            // This is only a default: a "btn_label" navigation parameter, applied after
            // construction, replaces it.
            BtnLabel = LocalResource.GetString(StringKeys.Retry);
            RetryCommand = new DelegateCommand(async () =>
            {
                if (EnableAppstoreLink)
                {
                    await Browser.OpenAsync(SvcApp.GetAppConfig().AppStoreUrl);
                }
                else
                {
                    // Passes a "retry" parameter set to true to the page being returned to.
                    await NavigationService.GoBackAsync(new NavigationParameters { { "retry", true } });
                }
            });
        }

        private string _errorMsg;
        [AutoInitialize("error")]
        public string ErrorMsg
        {
            get => _errorMsg;
            set => SetProperty(ref _errorMsg, value);
        }

        private string _btnLabel;
        [AutoInitialize("btn_label")]
        public string BtnLabel
        {
            get => _btnLabel;
            set => SetProperty(ref _btnLabel, value);
        }

        /// <summary>
        /// There is no change notification, so later changes to this flag don't update bindings.
        /// </summary>
        [AutoInitialize("enable_appstore_link")]
        public bool EnableAppstoreLink { get; set; }

        public ICommand RetryCommand { get; }
    }
}
