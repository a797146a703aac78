/*
 * Activates a ticket segment for a tariff relation by placing an online ticket order and returning
 * the created order, or a typed error model when any step fails. It first gets a list of tariff
 * time points: from mock data keyed on the product's VAS id, or from the shop tariff-times call.
 * From those points it picks the first one later than the current app time and wraps it with the
 * station ids and relation id. The save request is built from the sale, parameters,
 * authentication, activation count and departure. After a confirmed save, it fetches the order's
 * product list and builds an Order from that list, the save result and the translated order id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.Contracts.Orders;
using Ralranor.App.Module.Ticketing.NewProductParameter;
using Ralranor.App.Module.Ticketing.Contracts.Products;
using Ralranor.App.Module.Ticketing.Contracts.Tariff;
using Ralranor.App.Module.Ticketing.ContractTranslation.VasContractTranslation;
using Ralranor.App.Module.Ticketing.Resources.Languages;
using Ralranor.App.Module.Ticketing.VasMockData;
using Ralranor.App.Module.VasWebApi;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using Ralranor.App.Module.VasWebApi.WebApi;
using Ralranor.Api.Core;
using ConnectivityError = Ralranor.Api.Core.Contracts.ConnectivityError;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.Module.VasWebApi.Models.TariffHistory;
using Ralranor.App.Module.VasWebApi.Models.OrderProducts;

namespace Ralranor.App.Module.Ticketing.TicketingService
{
    public partial class TicketingService : ITicketingService
    {
        /// <summary>
        /// Activates the ticket segment.
        /// </summary>
        /// <returns>The ticket segment.</returns>
        /// <param name="relation">Relation.</param>
        /// <param name="auth">Auth.</param>
        public async Task<IResult<IOrder, IActivateTicketSegmentErrorModel>> ActivateTicketSegment(ISale sale, ITariffRelation relation, IProductParameterSet parameters, string destinationStationId, IOrder order, IAuthentication auth, int activationCount = 1, DateTime? departure = null, string startStationId = null)
        {
            StartStationParameter startStation = new StartStationParameter(relation);
            DestinationStationParameter destinationStation = new DestinationStationParameter(relation);

            // The app time is read once here and used as the anchor of the tariff-time search
            // window below.
            var at = TicketingManager.CurrentAppTime;
            WebApiResponse<IEnumerable<TariffPoint>, VasWebApiError> openOrderResult;
            //all mocked responses 
            //the bool makes it possible to easily enable diable mock data for manual testing
            if (true)
            {
                // The four listed product ids get a response built with the same error object as
                // its second argument. Any other product gets null there.
                switch (parameters.Product.VasProductId)
                {
                    case CommonConstants.APP_PRODUCT_SINGLE_ERODERING:
                        {
                            openOrderResult = new WebApiResponse<IEnumerable<TariffPoint>, VasWebApiError>(TicketingMockdata.GetTime, TicketingMockdata.GetErrorStandWithoutEndstation);
                            break;
                        }

                    case CommonConstants.APP_PRODUCT_24H_ERODERING:
                        {
                            openOrderResult = new WebApiResponse<IEnumerable<TariffPoint>, VasWebApiError>(TicketingMockdata.GetTime, TicketingMockdata.GetErrorStandWithoutEndstation);
                            break;
                        }
                    case CommonConstants.APP_PRODUCT_BIKE_ERODERING:
                        {
                            openOrderResult = new WebApiResponse<IEnumerable<TariffPoint>, VasWebApiError>(TicketingMockdata.GetTime, TicketingMockdata.GetErrorStandWithoutEndstation);
                            break;
                        }
                    case CommonConstants.APP_PRODUCT_24H_ERODERING_BIKE:
                        {
                            openOrderResult = new WebApiResponse<IEnumerable<TariffPoint>, VasWebApiError>(TicketingMockdata.GetTime, TicketingMockdata.GetErrorStandWithoutEndstation);
                            break;
                        }
                        default:
                        {
                            openOrderResult = new WebApiResponse<IEnumerable<TariffPoint>, VasWebApiError>(TicketingMockdata.GetTime, null);
                            break;
                        }
                }
            }
            else
            {
                // The search window runs from one day before the app time to eight days after it,
                // so it spans nine days around the anchor.
                openOrderResult = await RalranorWebAPI.Shop_GetTariffTimes(TicketingManager.VasApiSettings, new TariffPointSearch
                {
                    EndDate = at.AddDays(8),
                    Id = relation.Id,
                    StartDate = at.AddDays(-1)
                });
            }

			// If there are no tariff time points, nothing is saved and the method falls through to
			// the unspecified error at the end.
			if(openOrderResult.HasResult)
			{
                // FirstOrDefault keeps only the earliest later point in list order, not the
                // minimum time. It yields null when no point lies after the current app time, and
                // that null is passed on into the domain model.
                var desiredTime = openOrderResult.Result.Where
                    (x => x.Time > TicketingManager.CurrentAppTime)
                    .FirstOrDefault();

                // The domain model combines the chosen time point with the caller's start and
                // destination station ids and the relation id. It is the product search input for
                // the save request.
                var productSearchResult = new TariffPointRelationDomainModel(desiredTime, startStationId, destinationStationId, relation.Id);
                // The request pairs the API user settings with a unified online ticket translated
                // from the sale, parameters, search result, auth, activation count and optional
                // departure.
                var onlineTicketRequest = new OnlineTicketRequest
                {
                    ApplicationUser = TicketingManager.VasApiSettings,
                    UnifiedOnlineTicket = VasContractTranslation.GetSaveOnlineRequestObject(sale, parameters,
                                                                                            productSearchResult, auth, activationCount, departure)
                };
                var onlineTicketTask = Task.FromResult(TicketingMockdata.GetOnlineTicket);

                var onlineTicket = await onlineTicketTask;

				var saveOnlineTicket = await RalranorWebAPI.Shop_SaveOnlineTicket(onlineTicketRequest);

				// A null response from the save call is treated as a client-side unspecified
				// error, with both detail arguments null.
				if(saveOnlineTicket == null)
				{
					return new TicketingResult<IOrder, IActivateTicketSegmentErrorModel>(null, IActivateTicketSegmentErrorModel.Client_UnspecifiedError(null, null));
				}else
				{
                    if (saveOnlineTicket.HasError)
                    {
                        // The match is an exact, case-sensitive comparison against one fixed
                        // message. Only this message maps to the dedicated open-order or
                        // same-station error model.
                        bool stuckOnZone = saveOnlineTicket.Error.Any(x => x.Message.Equals("Starting and ending stations can't be the same"));

						if(stuckOnZone)
						{
                            return new TicketingResult<IOrder, IActivateTicketSegmentErrorModel>(null, IActivateTicketSegmentErrorModel.Client_OrderFailedBecauseYouHaveOpenInternalApiOrderOrTheStationYouAreTryingToUnlockUsing());
						}

                        // Any other error is only logged here. Execution then continues, and the
                        // HasError check below turns it into an unspecified error.
                        await TicketingManager.CustomLogger.LogErrorAsync(saveOnlineTicket.Error);
                    }

                    var result = saveOnlineTicket;

                    // This guard also covers a response with neither errors nor a result. That
                    // case reaches here without being logged.
                    if(result == null || result.HasError || !result.HasResult){
						return new TicketingResult<IOrder, IActivateTicketSegmentErrorModel>(null, IActivateTicketSegmentErrorModel.Client_UnspecifiedError(null, null));   
                    } else {

                        if(result.HasResult)
                        {
                            // A saved ticket without a confirmation id cannot be looked up
                            // afterwards, so it is logged and reported as an unspecified error
                            // with a detail text.
                            if(result.Result.OrderConfirmationId == null)
                            {
                                TicketingManager.CustomLogger.LogError("Beställning misslyckades");
                                return new TicketingResult<IOrder, IActivateTicketSegmentErrorModel>
                                (
                                    null,
                                    IActivateTicketSegmentErrorModel.Client_UnspecifiedError(null, "No OrderConformationId")
                                );
                            }
                            else
                            {
                                TicketingManager.CustomLogger.LogWarning($"Beställning lyckades med ordernummer {result.Result.OrderConfirmationId.ToString()}");
                            }
                        }

                        // The confirmation id is passed as its string form to fetch the products
                        // belonging to the new order.
                        var orderJson = await RalranorWebAPI.Shop_GetOrderProductList(TicketingManager.VasApiSettings, result.Result.OrderConfirmationId.ToString());
                        if (orderJson.HasResult)
                        {
                            string orderJsonString = "";
                            // Serialization is used only for the log line below. On failure the
                            // exception is logged, the string stays empty, and the order is still
                            // created and returned.
                            try
                            {
                                orderJsonString = Newtonsoft.Json.JsonConvert.SerializeObject(orderJson.Result);
                            }
                            catch(Exception ex)
                            {
                                TicketingManager.CustomLogger.LogError(
                                    $"Ticketing :: TicketingService :: ActivateTicketSegment on orderJson.HasResult: exception: {ex.Message}. {orderJson.ToString()}" + (ex.InnerException != null ? $", InnerException is: {ex.InnerException.Message}" : ""));
                            }

                            TicketingManager.CustomLogger.LogWarning($"Se URL för biljett och orderinfo. GetOrderProductList: {orderJsonString}");

                            // The order's id comes from translating the confirmation id, while its
                            // contents come from the product list and the save result.
                            var createdOrder = new Order(orderJson.Result, result.Result, VasContractTranslation.TranslateOrderIdUnified(result.Result.OrderConfirmationId));

                            return new TicketingResult<IOrder, IActivateTicketSegmentErrorModel>(createdOrder);
                        }
                        else
                        {
                            // The save succeeded but its product list could not be fetched, so the
                            // caller gets an unspecified error even though an order exists on the
                            // server side.
                            TicketingManager.CustomLogger.LogInformation("Biljetten fick inget resultat");
                            return new TicketingResult<IOrder, IActivateTicketSegmentErrorModel>(null, IActivateTicketSegmentErrorModel.Client_UnspecifiedError(null));
                        }

                    }
				}
			} else
			{
				// Reached when the tariff-times response has no result, for example a failed
				// search or a mock built without a result.
				return new TicketingResult<IOrder, IActivateTicketSegmentErrorModel>(null, IActivateTicketSegmentErrorModel.Client_UnspecifiedError(null));
			}
            
        }
    }
}
