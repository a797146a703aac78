using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.Contracts.Shop;
using Ralranor.App.Module.Ticketing.TicketingService.Common;
using Ralranor.App.Module.Ticketing.TicketingService.Utilities;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using System.Threading.Tasks;

namespace Ralranor.App.Module.Ticketing.TicketingService
{
    /// <summary>
    /// Service Class for wrapping the traveler section ticketing functions of the vas web api
    /// </summary>
    public partial class TicketingService : ITicketingService
    {
        #region Shop

        /// <summary>
        /// Requests the VasWebservice GetCreditStock method and converts the result to the Api class
        /// </summary>
        /// <param name="request">the request</param>
        /// <param name="auth">authentification</param>
        /// <returns>the result</returns>
        public async Task<IResult<ICreditStock, EmptyError>> GetCreditStock(IGetCreditStock request, IAuthentication auth)
        {
            //map request
            var vasRequest = new GetCreditStockRequestModel
            {
                Currency = (Ralranor.App.Module.VasWebApi.Models.Shop.Currencies)request.Currency,
            };

            // Calls the back-office GetCreditStock operation; ConfigureAwait(false) keeps the
            // continuation off the caller's synchronization context.
            var response = await this.VasWebApi.GetCreditStock(vasRequest, auth.ConvertAuthentication()).ConfigureAwait(false);

            // Content is read only on success, so a failed reply never has its content
            // dereferenced here.
            if (response.Success)
            {
                // Copies only the stock value and currency from the reply into the app's own model
                // type.
                var model = new Models.Shop.CreditStock
                {
                    CreditStockValue = response.Content.CreditStockValue,
                    Currency = (Contracts.Shop.Currencies)response.Content.Currency
                };
                return TicketingServiceResult<ICreditStock, EmptyError>.CreateSuccess(model);
            }
            else
            {
                // On failure, HandleError receives a fallback factory that yields
                // CommonError.OtherError; the boolean passed is false.
                return HandleError<ICreditStock, EmptyError, CreditStockResponseModel>(response, () => TicketingServiceResult<ICreditStock, EmptyError>.CreateCommonError(CommonError.OtherError), false);
            }
        }
        #endregion
    }
}
