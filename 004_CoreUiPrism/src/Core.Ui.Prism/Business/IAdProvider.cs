/*
 * Contract for fetching, asynchronously, an ad item for a named placement using request
 * parameters.
 */
using System.Threading.Tasks;
using Core.Domain.Models;
using Core.Ui.Prism.Business.Dto;

namespace Core.Ui.Prism.Business
{
    public interface IAdProvider
    {
        Task<AdItemDto> GetAd(string placement, ApiRequestParameters reqParams);
    }
}
