/*
 * Sends customer data saving, fetching and status checks through the web API's SSO calls, and
 * after a fetch fills two card numbers from locally stored user data.
 */
using System.Threading;
using System.Threading.Tasks;
using Ralranor.App.Norravia.VasWebApi;
using Ralranor.App.Module.TicketingApp.Strategy;
using Ralranor.App.Module.TicketingApp.TicketingService;
using Ralranor.App.Module.VasWebApi;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Models.Account;
using Ralranor.App.Module.VasWebApi.WebApi;

namespace Ralranor.App.Norravia.Strategy {
	public class NorraviaCustomerDataStrategy : AppCommonCustomerDataStrategy {
		public NorraviaCustomerDataStrategy(IVasWebApi webApi, ILocalUserStorage userStorage) : base(webApi, userStorage) {
		}

		protected override async Task<WebApiResponse<Customer, VasWebApiError>> ExecuteSaveCustomerData(Customer customer, IAuthentication auth) {
			return await WebApi.SaveCustomerDataWithSSO(customer, auth);
		}

		public override async Task<WebApiResponse<Customer, VasWebApiError>> GetCustomerData(IAuthentication auth = null, CancellationToken ct = default) {
			var response = await WebApi.GetCustomerDataWithSSO(auth, ct);

			// A null response, or one without content, is returned unchanged, with no local
			// lookup.
			if (response?.Content != null) {
				var userData = await _userStorage?.GetLocalOnlyUserDataAsync();

				// These two numbers come only from local storage and replace whatever the server
				// sent; if no local user data exists, both become null.
				response.Content.SocialPassNumber = userData?.SocialPassNumber;
				response.Content.ApprenticeCardNumber = userData?.ApprenticeCardNumber;
			}

			return response;
		}

		/// <summary>
		/// The email address goes to the SSO status call as given.
		/// </summary>
		public override async Task<WebApiResponse<CustomerStatus, VasWebApiError>> CustomerStatus(string emailAddress, CancellationToken ct = default) {
			return await WebApi.CustomerStatusWithSSO(emailAddress, ct);
		}
	}
}
