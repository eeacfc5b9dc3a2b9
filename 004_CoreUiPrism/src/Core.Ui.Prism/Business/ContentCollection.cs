/*
 * An observable list of catalog items that also carries paging and ad-slot data, so one collection
 * type can stand for either a content row or an ad placement. The list constructor copies the
 * given items, while the ad constructor leaves the list empty, sets IsAd and stores the ad
 * settings, which are read-only afterwards.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Prism.Commands;
using Core.Ui.Prism.Views.Controls;

namespace Core.Ui.Prism.Business
{
    public class ContentCollection : ObservableCollection<CatalogItem>
    {
        //Data properties
        public int CurrentPage { get; set; } = 1;
        public string Title { get; set; }
        public DelegateCommand LoadMoreCommand { get; set; }

        private int _remainingItemsThreshold;

        public int RemainingItemsThreshold
        {
            get => _remainingItemsThreshold;
            // Goes through SetProperty so PropertyChanged is raised only when the threshold
            // actually changes.
            set => SetProperty(ref _remainingItemsThreshold, value);
        }

        public ContentCollection(IList<CatalogItem> items) : base(items) {}

        public ContentCollection(ContentCollectionAdType adType, AdSize size, string publisherId,
            string placementId, ICommand onAdLoadedAction)
        {
            this.IsAd = true;
            this.OnAdLoaded = onAdLoadedAction;
            this.AdType = adType;
            this.AdSize = size;
            this.PublisherId = publisherId;
            this.PlacementId = placementId;
        }
        
        /// <summary>
        /// Equals handles nulls and boxed values, so setting the same value twice raises no event;
        /// CallerMemberName supplies the calling property's name for the event.
        /// </summary>
        private bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            if (Equals(storage, value))
            {
                return false;
            }

            storage = value;
            this.OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
            return true;
        }
        
        public bool IsAd { get; }
        public ICommand OnAdLoaded { get; }
        public ContentCollectionAdType AdType { get; }
        public AdSize AdSize { get; }
        public string PublisherId { get; }
        public string PlacementId { get; }
    }
}
