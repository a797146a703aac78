/*
 * Mutable holder for the inputs of a payment call: pay method, order, authentication, cancellation
 * token, redirect URLs, flags and endpoint statistics. The settable properties do no validation;
 * the one computed member builds a new web API statistics object on each read.
 * PayMethodParameters, the empty abstract base of the creation-parameter classes, is declared here
 * as well.
 */
using System.Threading;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Module.Ticketing.Contracts.Products;
using Ralranor.App.Module.VasWebApi.Contracts.Payment;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.Module.VasWebApi.WebApi;

namespace Ralranor.App.Module.Payment
{
    public class PaymentProviderPayModel : IPaymentProviderPayModel
    {
        public IWebApiPayMethod PayMethod { get; set; }
        public Order Order { get; set; }
        public bool MultipleProducts { get; set; }
        public bool DoNotCreateTicketOnPurchase { get; set; }
        public IAuthentication Auth { get; set; }
        public CancellationToken Ct { get; set; }
        public object PaymentData { get; set; }
        public IEntitlementReference ReferenceData { get; set; }
        public EndpointStatistics EndpointStatistic { get; set; }
        public bool CompletePayOrder { get; set; }
        public string PayId { get; set; }
        public string SuccessUrl { get; set; }
        public string CancelUrl { get; set; }
        public string FailUrl { get; set; }
        public string Cres { get; set; }
        public bool CancelImmediately { get; set; }
        public bool SendInvoice { get; set; }

        /// <summary>
        /// Each read returns a new object copied from EndpointStatistic, turning every null field,
        /// or a null EndpointStatistic, into an empty string, so none of the six fields is ever
        /// null.
        /// </summary>
        public VasWebApi.Models.Shop.EndpointStatistic WebApiEndpointStatistics
        {
            get
            {
                return new VasWebApi.Models.Shop.EndpointStatistic()
                {
                    DeviceManufacturer = EndpointStatistic?.DeviceManufacturer ?? "",
                    DeviceName = EndpointStatistic?.DeviceName ?? "",
                    Frontend = EndpointStatistic?.Frontend ?? "",
                    FrontendOs = EndpointStatistic?.FrontendOs ?? "",
                    FrontendOsVersion = EndpointStatistic?.FrontendOsVersion ?? "",
                    FrontendVersion = EndpointStatistic?.FrontendVersion ?? ""
                };
            }
        }
    }

    public abstract class PayMethodParameters
    {
        /// <summary>
        /// The protected constructor means instances exist only as subclasses.
        /// </summary>
        protected PayMethodParameters()
        {
            
        }

    }


}
