/*
 * Resolves the ad item for a placement by fetching the app config through the injected service and
 * looking the placement key up in its Ads map. A missing key or any exception from the fetch or
 * lookup yields a new NoAd item instead of propagating.
 */
using System;
using System.Threading.Tasks;
using Core.Domain.Models;
using Core.Ui.Prism.Business.Dto;
using Core.Ui.Prism.Views.Controls;

namespace Core.Ui.Prism.Business
{
    public class AdProvider : IAdProvider
    {
        private readonly ITmdbService _svcTmdb;

        public AdProvider(ITmdbService svcTmdb)
        {
            _svcTmdb = svcTmdb;
        }

        public async Task<AdItemDto> GetAd(string placement, ApiRequestParameters reqParams)
        {
            try
            {
                // The config is fetched on each call; nothing is cached here.
                var config = await _svcTmdb.GetAppConfig(reqParams);

                if (config.Ads.ContainsKey(placement))
                {
                    return config.Ads[placement];
                }

                return new AdItemDto
                {
                    Type = AdControlType.NoAd
                };
            }
            catch (Exception)
            {
                return new AdItemDto
                {
                    Type = AdControlType.NoAd,
                };
            }
        }
    }
}
