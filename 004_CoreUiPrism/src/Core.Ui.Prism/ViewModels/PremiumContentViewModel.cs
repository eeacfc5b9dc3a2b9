using Core.Domain;
using Prism.Events;
using Prism.Navigation;
using Prism.Services;

namespace Core.Ui.Prism.ViewModels
{
    public class PremiumContentViewModel : ViewModelBase
    {

        public PremiumContentViewModel(INavigationService navigationService, IAppService svcApp,
            ICatalogService svcCatalog, IEventAggregator ea, ILocalizedResource localResource, IPageDialogService dlg, global::Prism.Services.Dialogs.IDialogService svcDlg) : base(navigationService, svcApp, svcCatalog, ea, localResource, dlg, svcDlg)
        {
        }
    }
}
