/*
 * Adapts the shared order flow for the app. ProductsReloader wraps a delegate so the order
 * strategy can request a product reload when a requested product is missing.
 * AppCommonOrderStrategy sends product searches straight to the web API when the ticketing service
 * is the app variant with a logged-in user, and otherwise defers to the base strategy. It also
 * builds the payment-provider models for paying, reserving and processing orders, and adds the
 * invoice choice from the settings helper when processing.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralranor.App.Module.GenericPaymentProvider;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Module.Payment;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.ProductService;
using Ralranor.App.Module.Ticketing.Stations;
using Ralranor.App.Module.Ticketing.Strategy;
using Ralranor.App.Module.Ticketing.TicketingService.Configs;
using Ralranor.App.Module.Ticketing.TicketingService.Strategy.Orders;
using Ralranor.App.Module.Ticketing.TicketingService.Strategy.PayMethods;
using Ralranor.App.Module.Ticketing.TicketingService.Utilities;
using Ralranor.App.Module.VasWebApi;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Contracts.Payment;
using Ralranor.App.Module.VasWebApi.Models.Account;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.Module.VasWebApi.WebApi;
using Ralranor.App.Core.Contracts;
using IAuthentication = Ralranor.App.Module.Ticketing.Contracts.Common.IAuthentication;

namespace Ralranor.App.Module.TicketingApp.Strategy
{
    /// <summary>
    /// Reload returns the delegate's own task, so awaiting Reload waits for the whole reload.
    /// </summary>
    public class ProductsReloader : IProductsReloader
    {
        private readonly Func<Task> _reloadAction;

        public ProductsReloader(Func<Task> reloadAction)
        {
            _reloadAction = reloadAction;
        }

        public Task Reload()
        {
            return _reloadAction();
        }
    }

    public class AppCommonOrderStrategy : CommonOrderStrategy
    {
        /// <summary>
        /// May be null; then a missing product triggers no reload.
        /// </summary>
        private readonly IProductsReloader _productsReloader;
        private readonly ISettingsHelperApp _settingsHelper;

        public AppCommonOrderStrategy(IVasWebApi webApi, IStationCache stationCache, IProductService productService,
            IPayMethodsStrategy payMethodsStrategy, ITimeService timeService, IProductsReloader productsReloader,
            ISettingsHelperApp settingsHelper,
            IGenericPaymentProvider genericPaymentProvider = null, TicketingServiceConfig ticketingServiceConfig = null) :
            base(webApi, stationCache, productService, payMethodsStrategy, timeService, genericPaymentProvider, ticketingServiceConfig)
        {
            // Both extra dependencies are stored as given. The settings helper must be non-null
            // before CreatePaymentProviderPayModel runs, since that method calls it without a null
            // check.
            _productsReloader = productsReloader;
            _settingsHelper = settingsHelper;
        }

        /// <summary>
        /// Override hook for a requested product that was not found. It awaits a full reload, or
        /// completes at once when no reloader was given.
        /// </summary>
        protected override async Task RequestedProductNotFound()
        {
            if (_productsReloader != null)
            {
                await _productsReloader?.Reload();
            }
        }

        protected override async Task<WebApiResponse<IEnumerable<PricedProduct>, VasWebApiError>> GetRelationProducts(
            ITicketingService ticketingService, DateTime departureTime, Relation relation)
        {
            // The cast yields null for a service that is not ITicketingServiceApp. That case, and
            // a null session or user, all route to the base search.
            if ((ticketingService as ITicketingServiceApp)?.Session?.User != null)
            {
                // Logged-in users bypass the base lookup and query the web API directly.
                return await _webApi.ProductSearchApi.RelationProducts(departureTime, relation, 0);
            }
            else
            {
                return await base.GetRelationProducts(ticketingService, departureTime, relation);
            }
        }

        protected override async Task<WebApiResponse<IEnumerable<PricedProduct>, VasWebApiError>> GetFilteredProducts(
            ITicketingService ticketingService, DateTime departureTime,
            ProductFilter flatProductFilter, IAuthentication auth)
        {
            // Uses the same routing as GetRelationProducts: only an app service with a session
            // user takes the direct path.
            if ((ticketingService as ITicketingServiceApp)?.Session?.User != null)
            {
                // Authentication is converted from the ticketing model to the web API model before
                // the direct call.
                return await _webApi.ProductSearchApi.FilteredProducts(departureTime, flatProductFilter,
                    TicketingServiceModelsToWebApiModelsConverter.ConvertAuthentication(auth));
            }
            else
            {
                return await base.GetFilteredProducts(ticketingService, departureTime, flatProductFilter, auth);
            }
        }

        /// <summary>
        /// The only builder that awaits the settings helper for SendInvoice. It is also the only
        /// one that fills PayId, the success, cancel and fail URLs, Cres and CompletePayOrder.
        /// MultipleProducts is not set here.
        /// </summary>
        protected override async Task<IPaymentProviderPayModel> CreatePaymentProviderPayModel(
            ProcessPayOrderRequest processPayOrderRequest)
        {
            // Ct is set to a new CancellationToken, which is never cancelled.
            var request = new PaymentProviderPayModel
            {
                PayMethod = processPayOrderRequest.WebApiPayMethod, 
                Order = processPayOrderRequest.PlaceOrder,
                DoNotCreateTicketOnPurchase = processPayOrderRequest.DoNotCreateTicketOnPurchase,
                Ct = new System.Threading.CancellationToken(),
                PaymentData = processPayOrderRequest.AdditionalPaymentData,
                ReferenceData = processPayOrderRequest.ReferenceData,
                EndpointStatistic = _endpointStatistic,
                CompletePayOrder = processPayOrderRequest.CompletePayorder,
                PayId = processPayOrderRequest.PayId,
                SuccessUrl = _successUrl,
                CancelUrl = _cancelUrl,
                FailUrl = _failUrl,
                Cres = processPayOrderRequest.Cres,
                Auth = processPayOrderRequest.Auth,
                CancelImmediately = processPayOrderRequest.CancelImmediately,
                SendInvoice = await _settingsHelper.ShouldSendInvoice(processPayOrderRequest.PlaceOrder)                
            };

            return request;
        }

        /// <summary>
        /// Builds the pay model without awaiting anything. MultipleProducts is forced to false, and
        /// no URLs, PayId, Cres or invoice flag are set.
        /// </summary>
        protected override IPaymentProviderPayModel CreatePayRequest(ProcessPayOrderRequest processPayOrderRequest)
        {
            return new PaymentProviderPayModel
            {
                PayMethod = processPayOrderRequest.WebApiPayMethod, 
                Order = processPayOrderRequest.PlaceOrder,
                MultipleProducts = false,
                DoNotCreateTicketOnPurchase = processPayOrderRequest.DoNotCreateTicketOnPurchase,
                Auth = processPayOrderRequest.Auth,
                Ct = new System.Threading.CancellationToken(),
                PaymentData = processPayOrderRequest.AdditionalPaymentData,
                ReferenceData = processPayOrderRequest.ReferenceData,
                EndpointStatistic = _endpointStatistic,
                CancelImmediately = processPayOrderRequest.CancelImmediately
            };
        }

        /// <summary>
        /// Builds a model with the same fields and values as CreatePayRequest; changing one of the
        /// two leaves the other untouched.
        /// </summary>
        protected override IPaymentProviderPayModel CreateReserveRequest(ProcessPayOrderRequest processPayOrderRequest)
        {
            return new PaymentProviderPayModel
            {
                PayMethod = processPayOrderRequest.WebApiPayMethod, 
                Order = processPayOrderRequest.PlaceOrder,
                MultipleProducts = false,
                DoNotCreateTicketOnPurchase = processPayOrderRequest.DoNotCreateTicketOnPurchase,
                Auth = processPayOrderRequest.Auth,
                Ct = new System.Threading.CancellationToken(),
                PaymentData = processPayOrderRequest.AdditionalPaymentData,
                ReferenceData = processPayOrderRequest.ReferenceData,
                EndpointStatistic = _endpointStatistic,
                CancelImmediately = processPayOrderRequest.CancelImmediately
            };
        }
    }
}
