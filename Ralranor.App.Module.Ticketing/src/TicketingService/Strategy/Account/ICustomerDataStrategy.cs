using Ralranor.App.Module.VasWebApi.Models.Account;
using Ralranor.App.Module.VasWebApi.WebApi;
using System.Threading;
using System.Threading.Tasks;
using ModuleContractUser = Ralranor.App.Module.Ticketing.Contracts.User;
using ModuleContractCommon = Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.Contracts.User;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.VasWebApi;
using IAuthentication = Ralranor.App.Module.VasWebApi.WebApi.IAuthentication;

namespace Ralranor.App.Module.Ticketing.TicketingService.Strategy.Account
{
    /// <summary>
    /// Customer account data access. Authentication is optional on every call.
    /// </summary>
    public interface ICustomerDataStrategy
    {
        /// <summary>
        /// Saves customer data  with given user
        /// </summary>
        /// <param name="user">user to save</param>
        /// <param name="auth">optional authentification</param>
        /// <param name="externalPassword">provide password if you like to get the accesstoken and refreshtoken of the webapi</param>
        /// <returns></returns>
        Task<SaveCustomerDataResult> SaveCustomerData(IUser user, ISession session, IAuthentication auth = null, string? externalPassword = null);

        /// <summary>
        /// Gets customer data
        /// </summary>
        /// <param name="auth">optional authentification</param>
        /// <param name="ct">cancellation token</param>
        /// <returns>response from customer</returns>
        Task<WebApiResponse<Customer, VasWebApiError>> GetCustomerData(IAuthentication auth = null, CancellationToken ct = default);

        /// <summary>
        /// Gets user data
        /// </summary>
        /// <param name="auth">optional authentification</param>
        /// <param name="ct">cancellation token</param>
        /// <returns>user data</returns>
        Task<IUser> GetUserData(IAuthentication auth = null, CancellationToken ct = default);

        /// <summary>
        /// Checks the status of the customer.
        /// </summary>
        /// <param name="emailAddress">The <see cref="Customer.Email"/></param>        
        /// <param name="ct">The async token to cancel the operation.</param>
        /// <returns><see cref="CustomerStatus"/></returns>
        Task<WebApiResponse<CustomerStatus, VasWebApiError>> CustomerStatus(string emailAddress, CancellationToken ct = default);
    }
}
