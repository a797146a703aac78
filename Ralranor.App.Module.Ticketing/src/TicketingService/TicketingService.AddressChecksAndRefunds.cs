/*
 * Validates address input against per-field length limits and required-field rules, copies an
 * order with one sale swapped for a version carrying new entitlements, maps failed web API
 * responses to common errors, and forwards tariff-point search, key-based refunds and reservation
 * cancellation to the VasWebApi client. Both length checks read the shared
 * _addressCharacterLimitConfig field, and when it is null every length passes. The three public
 * operations each await a single VasWebApi call. They return a result built from the response on
 * success and UnknownError on any failure, without going through HandleError.
 */
using Newtonsoft.Json;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.Contracts.Orders;
using Ralranor.App.Module.Ticketing.Contracts.Products;
using Ralranor.App.Module.Ticketing.Contracts.Purchase;
using Ralranor.App.Module.Ticketing.Contracts.Tariff;
using Ralranor.App.Module.Ticketing.Contracts.User;
using Ralranor.App.Module.Ticketing.TicketingService.Common;
using Ralranor.App.Module.Ticketing.TicketingService.Configs;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Shop;
using Ralranor.App.Module.Ticketing.TicketingService.Utilities;
using Ralranor.App.Module.VasWebApi;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.Module.VasWebApi.Models.Refund;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using Ralranor.App.Module.VasWebApi.WebApi;
using Ralranor.App.Module.Payment;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using IAuthentication = Ralranor.App.Module.Ticketing.Contracts.Common.IAuthentication;
using IAddress = Ralranor.App.Module.Ticketing.Contracts.User.IAddress;
using Order = Ralranor.App.Module.Ticketing.TicketingService.Models.Shop.Order;
using Sale = Ralranor.App.Module.Ticketing.TicketingService.Models.Shop.Sale;
using HttpUrlTools = Ralranor.App.Module.Payment.HttpUrlTools;
// ReSharper disable ParameterTypeCanBeEnumerable.Local

namespace Ralranor.App.Module.Ticketing.TicketingService
{
    /// <summary>
    /// Ticketing service class.
    /// </summary>
    public partial class TicketingService : ITicketingService
    {
        /// <summary>
        /// Check if address characters length is permitted.
        /// </summary>
        /// <param name="address">Address object.</param>
        /// <returns>Result object.</returns>
        private IResult<IAddress, CreateAddressError> CheckAddressCharacterLimit(IAddress address)
        {
            // A missing limit config disables all length checks, so every address passes. A
            // passing check is expressed as a specific-error result carrying NoError rather than
            // as a success result, so callers have to inspect the error value.
            if (_addressCharacterLimitConfig != null)
            {
                // A null field makes the null-conditional length null, and a lifted comparison
                // with null is false, so absent fields always pass. The test is strictly
                // greater-than: with a limit of 50, a 50-character value passes and a 51-character
                // value fails. ToCharArray().Length equals string.Length, so characters outside
                // the Basic Multilingual Plane count as two.
                if (address.CompanyName?.ToCharArray().Length > _addressCharacterLimitConfig.CompanyName)
                {
                    return TicketingServiceResult<IAddress, CreateAddressError>.CreateSpecificError(
                        CreateAddressError.CompanyNameCharactersExceed);
                }

                // Fields are checked in a fixed order (company name, first name, last name,
                // invoice email, street, house number, addition, zip, city). Only the first field
                // over its limit is reported, so an address too long in both first name and city
                // yields FirstnameCharactersExceed.
                if (address.Firstname?.ToCharArray().Length > _addressCharacterLimitConfig.FirstName)
                {
                    return TicketingServiceResult<IAddress, CreateAddressError>.CreateSpecificError(
                        CreateAddressError.FirstnameCharactersExceed);
                }

                if (address.Lastname?.ToCharArray().Length > _addressCharacterLimitConfig.LastName)
                {
                    return TicketingServiceResult<IAddress, CreateAddressError>.CreateSpecificError(
                        CreateAddressError.LastnameCharactersExceed);
                }

                if (address.InvoiceEmail?.ToCharArray().Length > _addressCharacterLimitConfig.InvoiceEmail)
                {
                    return TicketingServiceResult<IAddress, CreateAddressError>.CreateSpecificError(
                        CreateAddressError.InvoiceEmailCharactersExceed);
                }

                if (address.Street?.ToCharArray().Length > _addressCharacterLimitConfig.Street)
                {
                    return TicketingServiceResult<IAddress, CreateAddressError>.CreateSpecificError(
                        CreateAddressError.StreetCharactersExceed);
                }

                if (address.HouseNumber?.ToCharArray().Length > _addressCharacterLimitConfig.HouseNumber)
                {
                    return TicketingServiceResult<IAddress, CreateAddressError>.CreateSpecificError(
                        CreateAddressError.HouseNumberCharactersExceed);
                }

                if (address.HouseNumberAddition?.ToCharArray().Length > _addressCharacterLimitConfig.HouseNumberAddition)
                {
                    return TicketingServiceResult<IAddress, CreateAddressError>.CreateSpecificError(
                        CreateAddressError.HouseNumberAdditionCharactersExceed);
                }

                if (address.Zip?.ToCharArray().Length > _addressCharacterLimitConfig.Zip)
                {
                    return TicketingServiceResult<IAddress, CreateAddressError>.CreateSpecificError(
                        CreateAddressError.ZipCharactersExceed);
                }

                if (address.City?.ToCharArray().Length > _addressCharacterLimitConfig.City)
                {
                    return TicketingServiceResult<IAddress, CreateAddressError>.CreateSpecificError(
                        CreateAddressError.CityCharactersExceed);
                }
                // Reached only when no field exceeded its limit.
                return TicketingServiceResult<IAddress, CreateAddressError>.CreateSpecificError(CreateAddressError.NoError);
            }
            else
            {
                return TicketingServiceResult<IAddress, CreateAddressError>.CreateSpecificError(CreateAddressError.NoError);
            }
        }

        /// <summary>
        /// Check if address characters length is permitted.
        /// </summary>
        /// <param name="address">Address object.</param>
        /// <returns>Result object.</returns>
        private IResult<IAddress, EditAddressError> CheckEditAddressCharacterLimit(IAddress address)
        {
            // Mirrors CheckAddressCharacterLimit with the same limits and field order, differing
            // only in returning EditAddressError values. A field added to one check needs adding
            // to the other to keep create and edit validation consistent.
            if (_addressCharacterLimitConfig != null)
            {
                // Null fields pass here as well, because the lifted comparison against a null
                // length is false.
                if (address.CompanyName?.ToCharArray().Length > _addressCharacterLimitConfig.CompanyName)
                {
                    return TicketingServiceResult<IAddress, EditAddressError>.CreateSpecificError(
                        EditAddressError.CompanyNameCharactersExceed);
                }

                if (address.Firstname?.ToCharArray().Length > _addressCharacterLimitConfig.FirstName)
                {
                    return TicketingServiceResult<IAddress, EditAddressError>.CreateSpecificError(
                        EditAddressError.FirstnameCharactersExceed);
                }

                if (address.Lastname?.ToCharArray().Length > _addressCharacterLimitConfig.LastName)
                {
                    return TicketingServiceResult<IAddress, EditAddressError>.CreateSpecificError(
                        EditAddressError.LastnameCharactersExceed);
                }

                if (address.InvoiceEmail?.ToCharArray().Length > _addressCharacterLimitConfig.InvoiceEmail)
                {
                    return TicketingServiceResult<IAddress, EditAddressError>.CreateSpecificError(
                        EditAddressError.InvoiceEmailCharactersExceed);
                }

                if (address.Street?.ToCharArray().Length > _addressCharacterLimitConfig.Street)
                {
                    return TicketingServiceResult<IAddress, EditAddressError>.CreateSpecificError(
                        EditAddressError.StreetCharactersExceed);
                }

                if (address.HouseNumber?.ToCharArray().Length > _addressCharacterLimitConfig.HouseNumber)
                {
                    return TicketingServiceResult<IAddress, EditAddressError>.CreateSpecificError(
                        EditAddressError.HouseNumberCharactersExceed);
                }

                if (address.HouseNumberAddition?.ToCharArray().Length > _addressCharacterLimitConfig.HouseNumberAddition)
                {
                    return TicketingServiceResult<IAddress, EditAddressError>.CreateSpecificError(
                        EditAddressError.HouseNumberAdditionCharactersExceed);
                }

                if (address.Zip?.ToCharArray().Length > _addressCharacterLimitConfig.Zip)
                {
                    return TicketingServiceResult<IAddress, EditAddressError>.CreateSpecificError(
                        EditAddressError.ZipCharactersExceed);
                }

                if (address.City?.ToCharArray().Length > _addressCharacterLimitConfig.City)
                {
                    return TicketingServiceResult<IAddress, EditAddressError>.CreateSpecificError(
                        EditAddressError.CityCharactersExceed);
                }

                // All configured limits were met, so NoError is returned in the same
                // specific-error form used for failures.
                return TicketingServiceResult<IAddress, EditAddressError>.CreateSpecificError(EditAddressError.NoError);
            }
            else
            {
                return TicketingServiceResult<IAddress, EditAddressError>.CreateSpecificError(EditAddressError.NoError);
            }
        }

        /// <summary>
        /// Check whether specific address exists.
        /// </summary>
        /// <param name="address">Address to check.</param>
        /// <returns>Object indicating whether address exist.</returns>
        protected virtual bool CheckAddressExistent(IAddress address)
        {
            // The base implementation reports every address as not existing. Derived classes can
            // override this virtual method to supply a real lookup.
            return false;
        }


        /// <summary>
        /// Checks whether address data are correct.
        /// </summary>
        /// <param name="address">Address to check.</param>
        /// <returns>Object indicating whether address is complete with error.</returns>
        private Tuple<bool, CreateAddressError> CompleteAddressProvided(IAddress address)
        {
            // Company addresses need a company name and an attention line, while private addresses
            // need first and last names instead. The other pair of fields is not checked in either
            // case.
            if (address.IsCompanyAddress)
            {
                // IsNullOrWhiteSpace treats null, empty and whitespace-only values alike, so "   "
                // counts as empty.
                if (string.IsNullOrWhiteSpace(address.CompanyName)) return new Tuple<bool, CreateAddressError>(false, CreateAddressError.CompanyNameEmpty);
                if (string.IsNullOrWhiteSpace(address.Attn)) return new Tuple<bool, CreateAddressError>(false, CreateAddressError.AttnEmpty);
            }
            else
            {
                if (string.IsNullOrWhiteSpace(address.Firstname)) return new Tuple<bool, CreateAddressError>(false, CreateAddressError.FirstnameEmpty);
                if (string.IsNullOrWhiteSpace(address.Lastname)) return new Tuple<bool, CreateAddressError>(false, CreateAddressError.LastnameEmpty);
            }
            // House number is tested before street, so an address missing both reports
            // HouseNumberEmpty. Only the first missing field is returned.
            if (string.IsNullOrWhiteSpace(address.HouseNumber)) return new Tuple<bool, CreateAddressError>(false, CreateAddressError.HouseNumberEmpty);
            if (string.IsNullOrWhiteSpace(address.Street)) return new Tuple<bool, CreateAddressError>(false, CreateAddressError.StreetEmpty);
            if (string.IsNullOrWhiteSpace(address.Zip)) return new Tuple<bool, CreateAddressError>(false, CreateAddressError.ZipEmpty);
            if (string.IsNullOrWhiteSpace(address.City)) return new Tuple<bool, CreateAddressError>(false, CreateAddressError.CityEmpty);

            // The first tuple item is true only together with NoError. Every false result carries
            // the specific empty-field error.
            return new Tuple<bool, CreateAddressError>(true, CreateAddressError.NoError);
        }






        /// <summary>
        /// Create a copy of order.
        /// </summary>
        /// <param name="order">Order to copy.</param>
        /// <param name="sale">Singular sale of order that's to be changed in the copy.</param>
        /// <param name="entitlements">Entitlements of the sale (to overwrite sale's entitlements in copy of order).</param>
        /// <returns>Order copy object.</returns>
        private static Order CreateOrderCopy(IOrder order, ISale sale,
            IEnumerable<IEntitlement> entitlements)
        {
            // Builds a new sale with every listed property taken from the given sale except
            // Entitlements, which come from the entitlements argument. A property of Sale not
            // listed here keeps its default in the copy.
            Sale resultSale = new Sale()
            {
                ProductParameterSets = sale.ProductParameterSets,
                Entitlements = entitlements,
                Name = sale.Name,
                MaxEntitlementCount = sale.MaxEntitlementCount,
                BuyingWithoutEntitlementActivationPossible = sale.BuyingWithoutEntitlementActivationPossible,
                SaleId = sale.SaleId,
                ProductId = sale.ProductId,
                ProductClassId = sale.ProductClassId,
                Price = sale.Price,
                Currency = sale.Currency,
                Relation = sale.Relation,
                RequiredParameters = sale.RequiredParameters,
                ReferenceData = sale.ReferenceData,
                RequestedCredentials = sale.RequestedCredentials,
                TarifId = sale.TarifId,
                TarifInfo = sale.TarifInfo,
                GroupNameResourceId = sale.GroupNameResourceId,
                ProductDetailResourceId = sale.ProductDetailResourceId,
                ProductHintResourceId = sale.ProductHintResourceId,
                ProductNameResourceId = sale.ProductNameResourceId,
                SpecificProductNameResourceId = sale.SpecificProductNameResourceId,
                RefundForSaleId = sale.RefundForSaleId,
                RefundForOrderId = sale.RefundForOrderId,
                ReservationNumber = sale.ReservationNumber,
            };

            // Select is lazy, so the sale list of the copy is re-evaluated on each enumeration and
            // reads order.Sales at that time. Every pass yields the same resultSale instance for
            // matching entries, and the untouched sales are the original instances.
            var salesOfResultOrder = order.Sales.Select(currentSale =>
            {
                // Matching is by SaleId. Every sale sharing that id is replaced, and if none
                // matches, the copy lists the original sales and the new sale does not appear.
                if (currentSale.SaleId == resultSale.SaleId)
                {
                    return resultSale;
                }
                return currentSale;
            });


            // Order-level values are carried over unchanged. TotalPrice is not recalculated, even
            // though the swapped sale may now hold different entitlements.
            var result = new Order()
            {
                Id = order.Id,
                TimeOfPurchase = order.TimeOfPurchase,
                PayMethod = order.PayMethod,
                Sales = salesOfResultOrder,
                Currency = order.Currency,
                TotalPrice = order.TotalPrice,
            };

            return result;
        }

        /// <summary>
        /// Check if result has error and returns error result if so. Returns known errors or 'unknown error'.
        /// </summary>
        /// <param name="webApiResponse">Web Api Result.</param>
        /// <param name="otherErrorsHandler">Other Errors Handling function.</param>
        /// <param name="checkSession">should check session timeout error (defaults to false).</param>
        /// <typeparam name="TContent">Result content type.</typeparam>
        /// <typeparam name="TError">Result error type.</typeparam>
        /// <typeparam name="TContentWebApi">Content type of the webApiResult (so that the function can determine if the resultCode exists).</typeparam>
        /// <returns>Result with new error or error from webApiResult.</returns>
        private IResult<TContent, TError> HandleError<TContent, TError, TContentWebApi>(
            WebApiResponse<TContentWebApi, VasWebApiError> webApiResponse,
            Func<IResult<TContent, TError>> otherErrorsHandler, bool checkSession = false) where TContent : class where TContentWebApi : class
        {
            // Checks run in a fixed order and the first match wins. A timed-out request therefore
            // becomes ServiceUnavailable even if it also carries an exception or a status.
            if (HttpUrlTools.IsTimeoutError(webApiResponse))
            {
                return TicketingServiceResult<TContent, TError>.CreateCommonError(CommonError.ServiceUnavailable);
            }

            // The comparison uses the exact runtime type, so an exception derived from
            // HttpRequestException does not match here and falls through to the later checks.
            if (webApiResponse.Exception?.GetType() == typeof(HttpRequestException))
            {
                return TicketingServiceResult<TContent, TError>.CreateCommonError(CommonError.RequestFailure);
            }

            // A 401 becomes LoginRequired only when the caller opts in with checkSession. With the
            // default false, a 401 is neither null nor 404, so it reaches otherErrorsHandler.
            if (checkSession && webApiResponse.HttpStatus != null &&
                webApiResponse.HttpStatus == HttpStatusCode.Unauthorized)
            {
                return TicketingServiceResult<TContent, TError>.CreateCommonError(CommonError.LoginRequired);
            }

            // A missing status, meaning no HTTP response was recorded, is treated the same as 404
            // and reported as ObjectNotExisting.
            if (webApiResponse.HttpStatus == null || webApiResponse.HttpStatus == HttpStatusCode.NotFound)
            {
                return TicketingServiceResult<TContent, TError>.CreateCommonError(CommonError.ObjectNotExisting);
            }

            // Every remaining failure, for example a 400 or 500, is left to the caller-supplied
            // handler, which decides the specific error or falls back to an unknown error.
            return otherErrorsHandler();
        }

        public async Task<IResult<StaticSearchTariffPointsResponse, CommonError>> StaticSearchTariffPoints(
            StaticSearchTariffPointsRequest request)
        {
            // Only the version from the request is sent to the web API.
            var response = await VasWebApi.StaticSearchTariffPoints(new StaticSearchTariffPointsRequestModel()
            {
                Version = request.Version
            });
            if (response.Success)
            {
                // On success the version and tariff-point identifiers from the web API content are
                // copied into the service response.
                return TicketingServiceResult<StaticSearchTariffPointsResponse, CommonError>.CreateSuccess(new StaticSearchTariffPointsResponse()
                {
                    Version = response.Content.Version,
                    TariffPointIdents = response.Content.TariffPointIdents
                });
            }
            // Any failure, whatever its HTTP status or exception, is reported as UnknownError.
            // HandleError is not used here.
            return TicketingServiceResult<StaticSearchTariffPointsResponse, CommonError>.CreateCommonError(CommonError.UnknownError);
        }

        public async Task<IResult<EmptyContent, CommonError>> RefundSalesWithKey(RefundSalesRequest request, IAuthentication auth = null)
        {
            // The optional auth is converted before the call, and the API key is passed as a
            // separate argument from the refund body. The argument order is auth, key, then body,
            // unlike CancelPayOrder below, where the request comes first.
            var response = await VasWebApi.RefundOrderWithApiKey(TicketingServiceModelsToWebApiModelsConverter.ConvertAuthentication(auth), request.ApiKey, new RefundOrder()
            {
                CustomerEmail = request.CustomerEmail,
                OnlyPaymentProviderRefund = request.OnlyPaymentProviderRefund,
                SkipPaymentProvider = request.SkipPaymentProvider,
                OrderNumber = request.OrderNumber,
                ReceiptReferenceNumbers = request.ReceiptReferenceNumbers,
                IsReservation = request.IsReservation,
                IgnorePaymentProviderErrors = false,
                EnableApiErrorResponse = true,
                IsCiboRefund = request.IsCiboRefund,
                SaleIdentifiers = request.SaleIdentifiers
            });
            // The response content is discarded, and success yields only an empty content object.
            if (response.Success)
            {
                return TicketingServiceResult<EmptyContent, CommonError>.CreateSuccess(new EmptyContent());
            }
            // Every failed refund collapses to UnknownError, so callers cannot tell provider, key
            // or order problems apart.
            return TicketingServiceResult<EmptyContent, CommonError>.CreateCommonError(CommonError.UnknownError);
        }

        public async Task<IResult<EmptyContent, CommonError>> CancelReservationOrder(
            CancelReservationRequest cancelReservationRequest, IAuthentication auth = null)
        {
            // Only the order number and cancellation reason are forwarded from the reservation
            // request into the pay-order cancellation.
            var cancelPayOrderRequest = new CancelPayOrderRequest
            {
                OrderNumber = cancelReservationRequest.OrderNumber,
                CancellationReason = cancelReservationRequest.CancellationReason
            };

            // The cancellation request comes before the converted auth here, unlike the refund
            // call above.
            var response = await VasWebApi.CancelPayOrder(cancelPayOrderRequest,
                TicketingServiceModelsToWebApiModelsConverter.ConvertAuthentication(auth));
            if (response.Success)
            {
                return TicketingServiceResult<EmptyContent, CommonError>.CreateSuccess(new EmptyContent());
            }
            // Any failure to cancel is reported as UnknownError without inspecting the HTTP
            // status.
            return TicketingServiceResult<EmptyContent, CommonError>.CreateCommonError(CommonError.UnknownError);
        }
    }
}
