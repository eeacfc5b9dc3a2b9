/*
 * One ad slot: a control type that the constructor sets to NoAd by default, plus a size, a source,
 * and publisher and placement identifiers.
 */
using System;
using Core.Ui.Prism.Views.Controls;

namespace Core.Ui.Prism.Business.Dto
{
    public class AdItemDto
    {
        public AdItemDto()
        {
            Type = AdControlType.NoAd;
        }

        public AdControlType Type { get; set; }

        public AdSize Size { get; set; }

        public System.Windows.Input.ICommand OnAdLoaded { get; }

        public string Source { get; set; }

        public string PublisherId { get; set; }

        public string PlacementId { get; set; }
    }
}
