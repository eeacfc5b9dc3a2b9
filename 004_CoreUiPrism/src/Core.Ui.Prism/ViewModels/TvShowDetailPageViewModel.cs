using Core.Domain;
using Core.Ui.Prism.Business;
using Core.Ui.Prism.Services;
using Prism.Events;
using Prism.Navigation;
using Prism.Services;
using Prism.Services.Dialogs;

namespace Core.Ui.Prism.ViewModels
{
    public class TvShowDetailPageViewModel : VodDetailPageViewModel
    {
        public TvShowDetailPageViewModel(
            INavigationService navigationService,
            IAppService svcApp,
            ICatalogService svcCatalog,
            IEventAggregator ea,
            IPageDialogService dlg,
            ITmdbService svcTmdb,
            ILocalizedResource res,
            IChromeCastService chromecast,
            IDialogService dlgSvc,
            IAdProvider adProvider,
            IPlatformService svcPlatform,
            IDialogService svcDlg)
            : base(navigationService, svcApp, svcCatalog, ea, dlg, svcTmdb, res, chromecast, dlgSvc, adProvider, svcPlatform, svcDlg)
        {
            PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == nameof(CollectionItems)) RaisePropertyChanged(nameof(EpisodeItems));
            };
        }

        public ContentCollection EpisodeItems => CollectionItems;
    }
}
