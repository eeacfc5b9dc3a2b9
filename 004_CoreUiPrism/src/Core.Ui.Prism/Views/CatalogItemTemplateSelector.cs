/*
 * Picks the list template for a catalog item: live video and live radio get LiveTemplate, and
 * anything else, including non-catalog items and a null category, gets OndemandTemplate.
 */
using Core.Domain.Models;
using Core.Ui.Prism.Business;
using Xamarin.Forms;

namespace Core.Ui.Prism.Views
{
    public class CatalogItemTemplateSelector : DataTemplateSelector
    {
        public DataTemplate LiveTemplate { get; set; }

        public DataTemplate OndemandTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            var category = (item as CatalogItem)?.ContentCategory;
            return category == ContentMediaType.LiveVideo || category == ContentMediaType.LiveRadio
                ? LiveTemplate
                : OndemandTemplate;
        }
    }
}
