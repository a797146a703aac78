/*
 * Buys the product item shown in the product dialog. Input is validated first and
 * click-and-collect data is copied from the parent sales model. Pre-purchase is then either
 * skipped (item already bought, or returning from PayPal) or done by adding the item to the cart,
 * refreshing the wallet and parameters and calling BeforePurchase. The purchase itself runs
 * through a PaymentScenario. A redirect or check outcome ends the flow with the command marked
 * unsuccessful, while a completed purchase may redeem a VAS ticket. The flow reads and clears
 * flags on the shared NotificationProcessContainer singleton.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Ralranor.App.Common.Payment;

using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Common.PurchaseLogic;
using Ralranor.App.Common.Tickets;
using Ralranor.App.Common.Wallet;
using Ralranor.App.Common.ZCheckOutStuff.AuslagernTicketingService.TicketingService;
using Ralranor.App.Common.ZCheckOutStuff.AuslagernTicketingService.TicketingServiceContracts;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;




namespace Ralranor.App.Common.ProductPresentation.ProductDialog
{
	public partial class ProductDisplayViewModel: ViewModel, IProductDisplayViewModel
	{
		/// <summary>
		/// Each early stop that is not an error sets buyTicketCommand.Successfull to false, and the
		/// finally block reads that flag for a debug trace.
		/// </summary>
		private async Task PurchaseProductItem(params object[] param)
		{
            CheckOutPrePurchaseResult checkOutPrePurchaseResult = null;
            bool isPayPalPayNowFunctionality = false;

			// Captured before the try so the finally block sees the same command even after an
			// exception.
			var buyTicketCommand = Command;

			try
			{
				PrePurchaseResult prePurchaseResult;

				// Every path here passes a new empty PayMethodModel to Purchase and
				// ShouldPayByPayPal.
				var payMethod = new PayMethodModel();

                var isDataValid = await CheckModelIsValid(param);

                if (isDataValid == false)
                {
					buyTicketCommand.Successfull = false;
                    return;
                }

                EnhancedProcessForPPage = false;

				// The click-and-collect values must be set before the payment scenario runs so the
				// purchase carries them.
				if (IsClickAndCollectSelected || IsClickAndCollectPrepurchased)
                {
                    ProductDepartureData.ClickAndCollectSelected = ParentSales.IsClickAndCollectSelected;
                    ProductDepartureData.ClickAndCollectOrderId = ParentSales.ClickAndCollectOrderId;
                    ProductDepartureData.ClickAndCollectApiBaseUrl = ParentSales.ClickAndCollectApiBaseUrl;


                    ProductItem.CurrentProductAdditionalRequests = ClickAndCollectProductDepartureData.GetAdditionalRequests();
                }



                PaymentScenario paymentScenario = new PaymentScenario(BookingContext, Session, CoreApp,
                                                                      _sessionService.Cart, _ticketingService,_productService,_bundleTicketService);

                // An item already bought goes straight to Purchase with no cart step and no
                // BeforePurchase check.
                if (ProductItem.AlreadyBought)
                {
                    prePurchaseResult = new PrePurchaseResult
                                                {
                                                    HadError = false,
                                                    DoPurchase = true,
                                                    BasketQuantityExceededResult = false
                                                };
                }
                else
                {
                    payMethod = new PayMethodModel();

                    // When returning from PayPal, AvoidAddToBasket is set and the cart step is
                    // skipped. The flags are cleared so a later purchase takes the full path.
                    if (NotificationProcessContainer.Instance.BackFromPayPal)
                    {
                        prePurchaseResult = new PrePurchaseResult
                                                                {
                                                                    DoPurchase = true,
                                                                    HadError = false,
                                                                    BasketQuantityExceededResult = false,
                                                                    AvoidAddToBasket = true
                                                                }; 
                        NotificationProcessContainer.Instance.BackFromPayPal = false;
                        NotificationProcessContainer.Instance.VoucherCodeFromPayPalAccount = false;

                        NotificationProcessContainer.Instance.LogPayBackUrl = null;
                        NotificationProcessContainer.Instance.ClickFromHiddenWebView = false;
                    }
                    else
                    {
                        // A copy of ProductItem is added rather than the bound instance.
                        await AddItemToShoppingCart( ProductItem.CreateCopy( CoreApp ) );

                        await CoreApp.GetService< IWalletService >().UpdateWalletAsync();

                        // Bundle re-evaluation can change AlreadyBought, so parameters are enabled
                        // only if the re-evaluated item is still unbought.
                        ProductItem = _bundleTicketService.ReEvaluateBundleTicket( ProductItem );

                        if ( ProductItem.AlreadyBought == false )
                        {
                        	ProductItem = await _productService.EnableProductParameters( ProductItem, _productGroupType, true, WebApiProducts );
						}
                        
                        
                        prePurchaseResult = await paymentScenario.BeforePurchase(ProductItem, null, this);
                    }
                             

                    // Stops on an error, a declined purchase or an exceeded basket quantity. Only
                    // the quantity case shows a dialog, and it is not awaited.
                    if (prePurchaseResult.HadError || !prePurchaseResult.DoPurchase || prePurchaseResult.BasketQuantityExceededResult)
					{
						if (prePurchaseResult.BasketQuantityExceededResult)
						{ 
							_ = ShowMessageDialog(
								_messageTexts.Get(MessageTextId.BasketQuantityExceededTitle),
								_messageTexts.Get(MessageTextId.BasketQuantityExceededText), 
								MessageDialogType.Information, 1);
						}
						buyTicketCommand.Successfull = false;
						return;
					}
				}

                checkOutPrePurchaseResult = await paymentScenario.Purchase(payMethod);

                // Computed after Purchase so the finally block can reset pay-now state. It stays
                // false if an exception occurs earlier.
                isPayPalPayNowFunctionality = ShouldPayByPayPal(payMethod);


                // Processing errors lead to the error page and skip the VAS redemption.
                if (checkOutPrePurchaseResult.HadError || checkOutPrePurchaseResult.ProcessingHadErrors)
                {
	                await RedirectToError();
	                return;
                }

                // On a bank or PayPal redirect, or when a check is needed, this method is not
                // finished with the purchase, so the command is marked unsuccessful. The dialog is
                // dismissed only for a bank redirect with a TCN or order number.
                if ( checkOutPrePurchaseResult.Status == TransactionStatus.RedirectToBank ||
                     checkOutPrePurchaseResult.Status == TransactionStatus.RedirectToPayPal || checkOutPrePurchaseResult.DoCheck == DoCheck.CheckNeeded)
				{

					buyTicketCommand.Successfull = false;

					if (checkOutPrePurchaseResult.Status == TransactionStatus.RedirectToBank && (IsTcn || IsOrderNumber  ))
					{
						await Presenter.DismissDialogAsync(this);
					}

					return;
				}

				var redeemPresentation = await ParentSales.GetRedeemPresentationToDisplay() as ProductRowWidget.Presentation.ProductRowWidgetModel;

				var vasTicketModel = new VasTicketModel();

				// A checkout result in the session takes precedence for VAS redemption. Otherwise
				// the redeem row's view model buys the ticket. Nothing is redeemed without a
				// VasTicket.
				if (ProductItem.VasTicket != null && _session.Current.CheckoutResult != null)
				{
					vasTicketModel.CheckoutResult = _session.Current.CheckoutResult;
					await BusinessLogic.RedeemVasTicket(vasTicketModel);
				} else if (ProductItem.VasTicket != null && redeemPresentation != null)
				{
					await redeemPresentation.RedeemTicketViewModel.BuyTicket();
				}
			}
			catch (Exception exc)
            {
                // Every exception goes to the general handler. The finally block still runs
                // afterwards.
                await HandleUnknownExeption(exc);
            }
			finally
			{
				if (isPayPalPayNowFunctionality)
				{
					ResetPayNowAsynchParameter();
				}

				if (buyTicketCommand.Successfull == false)
					Debug.WriteLine("Purchase execution interrupted before payment execution or after a payment error occurred or else cancelled by user.");
			}
		}


        /// <summary>
        /// Returns true when there is no dialog result, or when Item1 is false and Item2 is
        /// ProceedNextStep. In that second case the item count takes the checkout quantity: (false,
        /// ProceedNextStep) with Quantity 3 sets Count to 3 and returns true, while (true,
        /// ProceedNextStep) returns false.
        /// </summary>
        private async Task<bool> CheckCustomerTypeDialogResult(Tuple<bool, PresentationResult> customerTypeDialogResult, CheckOutPrePurchaseResult checkOutPrePurchaseResult)
        {
            // The value starts as true only when customerTypeDialogResult is null.
            var result = false || customerTypeDialogResult == null;

            if (customerTypeDialogResult != null 
            	&& customerTypeDialogResult.Item1 == false 
            	&& customerTypeDialogResult.Item2 == PresentationResult.ProceedNextStep)
            {
                ProductItem.Count = checkOutPrePurchaseResult.Quantity;
                result = true;
            }
            return result;
        }

        
    }
}
