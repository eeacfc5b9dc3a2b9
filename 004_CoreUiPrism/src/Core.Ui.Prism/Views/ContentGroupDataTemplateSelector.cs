/*
 * Picks a template for each content group: ad groups get the native-ad view when their ad type is
 * native and the banner view otherwise, and all other items get ContentTemplate.
 */
using Core.Ui.Prism.Business;
using Core.Ui.Prism.Views.Templates;
using Xamarin.Forms;

namespace Core.Ui.Prism.Views
{
    public class ContentGroupDataTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Built once per selector and reused for every ad row.
        /// </summary>
        private readonly DataTemplate _bannerAdTemplate = new DataTemplate(typeof(BannerAdView));
        private readonly DataTemplate _nativeAdTemplate = new DataTemplate(typeof(NativeAdView));

        public DataTemplate ContentTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            if (item is ContentCollection group && group.IsAd)
            {
                return group.AdType == ContentCollectionAdType.Native ? _nativeAdTemplate : _bannerAdTemplate;
            }

            return ContentTemplate;
        }
    }
}
