/*
 * Customer data strategy that fetches the customer through the base strategy, then overlays the
 * social pass and apprentice card numbers kept in local user storage.
 */
using System.Threading;
using System.Threading.Tasks;
using Ralranor.App.Module.Ticketing.Strategy;
using Ralranor.App.Module.TicketingApp.TicketingService;
using Ralranor.App.Module.VasWebApi;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Models.Account;
using Ralranor.App.Module.VasWebApi.WebApi;

namespace Ralranor.App.Module.TicketingApp.Strategy
{
    public class AppCommonCustomerDataStrategy : CommonCustomerDataStrategy
    {
        protected readonly ILocalUserStorage _userStorage;

        public AppCommonCustomerDataStrategy(IVasWebApi webApi, ILocalUserStorage userStorage = null) : base(webApi)
        {
            _userStorage = userStorage;
        }

        public override async Task<WebApiResponse<Customer, VasWebApiError>> GetCustomerData(
            IAuthentication auth = null, CancellationToken ct = default)
        {
            WebApiResponse<Customer, VasWebApiError> result = await base.GetCustomerData(auth, ct);
            // The overlay runs only for a response with content and only when storage was
            // supplied; otherwise the base result is returned unchanged.
            if (result?.Content != null && _userStorage != null)
            {
                LocalOnlyUserData localUserData = await _userStorage?.GetLocalOnlyUserDataAsync();
                // Both fields are overwritten even when the local record is missing, so a null
                // local record clears any numbers the server returned.
                result.Content.SocialPassNumber = localUserData?.SocialPassNumber;
                result.Content.ApprenticeCardNumber = localUserData?.ApprenticeCardNumber;
            }
            return result;
        }
    }
}
