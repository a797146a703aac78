using System.Threading.Tasks;
using Ralranor.App.Module.Ticketing.Contracts.Shop;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Shop;
using ModuleContractPayment = Ralranor.App.Module.Ticketing.Contracts.Payment;
using ModuleContractCommon = Ralranor.App.Module.Ticketing.Contracts.Common;
using ModuleContractUser = Ralranor.App.Module.Ticketing.Contracts.User;
using VasModelLogPay = Ralranor.App.Module.VasWebApi.Models.LogPay;
using Ralranor.App.Module.Ticketing.Contracts.Payment;
using System.Collections.Generic;
using System;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.VasWebApi.WebApi;
using IAuthentication = Ralranor.App.Module.Ticketing.Contracts.Common.IAuthentication;

namespace Ralranor.App.Module.Ticketing.TicketingService.Strategy.PayMethods
{
    /// <summary>
    /// Payment method listing and creation that are shared by the full payment strategy.
    /// </summary>
    public interface IPayMethodsBaseStrategy
    {
        /// <summary>
        /// Returns a list of available paymethods including their details
        /// </summary>
        Task<IEnumerable<PayMethodMapping>> GetAvailablePayMethodTypesAndModesForPayment();

        /// <summary>
        /// Returns a list of available paymethods including their details
        /// </summary>
        Task<IEnumerable<PayMethodMapping>> GetAvailablePayMethodTypesAndModesForCreation();

        /// <summary>
        /// Creates a new PayMethod
        /// </summary>
        /// <param name="creationParameters">Includes the desired type and mode of the paymethod and potentially already necessary (overwritable) information to create the paymethod</param>
        /// <param name="auth">Optional authentification</param>
        /// <returns>A Tuple with (PayMethod, CreatePayMethodError, CommonError)</returns>
        Task<(ModuleContractPayment.IPayMethod, ICreatePayMethodError, CommonError)> CreatePayMethod(ModuleContractPayment.IPayMethodCreationParameters creationParameters, IAuthentication auth = null);

        /// <summary>
        /// Returns the registrationRequestModel required for Sepa registration.
        /// </summary>
        /// <param name="request">A sepa request</param>
        /// <returns>The registration request model for sepa registration</returns>
        VasModelLogPay.LogPayStartPayMethodRegistrationRequest GetSepaStartRegistrationModel(Contracts.Payment.LogPaySepaStartRegistrationRequest request);
    }
}
