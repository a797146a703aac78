/*
 * Prepares a purchase before it is placed. A single product or a shopping cart is turned into a
 * total, a display string and ticket models. Then either a guest checkout flow runs, when the
 * feature flag is on and the ticketing session has no email, or the regular flow runs, and the
 * favorite pay method is checked. CheckOut drives the process. CheckOutPreCheck picks a checkout
 * type from the injected config and runs its workflow and optional review dialog, and SetPayMethod
 * opens the pay method dialog and checks again. Outcomes travel as CheckOutPrePurchaseResult
 * values; unmapped enum values throw ArgumentOutOfRangeException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.Payment;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Common.ShoppingCart;
using Ralranor.App.Common.ViewModels.Settings;
using Ralranor.App.Common.ZCheckOutStuff.AuslagernTicketingService.TicketingServiceContracts;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Module.Payment;
using Ralranor.App.Module.Payment.BaseImplementations.ApplePay;
using Ralranor.App.Module.Payment.BaseImplementations.GooglePay;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Module.TicketingApp.Contracts;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.UITest.Shared;
using Ralranor.Api.Core.Contracts;
using TicketingTextResources = Ralranor.App.Module.Ticketing.Text;
using IShoppingCart = Ralranor.App.Common.ShoppingCart.IShoppingCart;

namespace Ralranor.App.Common.ZCheckOutStuff.AuslagernTicketingService.TicketingService
{
	public class CheckOutHelper : ICheckOutHelper
	{
		private readonly ICoreApp _coreApp;
		private readonly IResourcesCacheService _resourcesCacheService;
		/// <summary>
		/// Supplies the login check, the available and default checkout types, and the overview and
		/// review dialogs that CheckOutPreCheck awaits.
		/// </summary>
		private readonly CheckOutHelperConfig _config;
		private readonly IFeatureFlags _featureFlags;
		private readonly ILoginHelper _loginHelper;
		private readonly IPaymentHelper _paymentHelper;
		private readonly ITicketingServiceApp _ticketingService;

		public CheckOutHelper(
			ICoreApp coreApp,
			IResourcesCacheService resourcesCacheService,
			IFeatureFlags featureFlags,
			ITicketingServiceApp ticketingService,
			ILoginHelper loginHelper,
			IPaymentHelper paymentHelper,
			CheckOutHelperConfig config)
		{
			_coreApp = coreApp;
			_resourcesCacheService = resourcesCacheService;
			_featureFlags = featureFlags;
			_ticketingService = ticketingService;
			_loginHelper = loginHelper;
			_paymentHelper = paymentHelper;
			_config = config;
		}

		private string GetResString(ITextResource resEnum)
		{
			return _resourcesCacheService.GetResString(resEnum);
		}

		/// <summary>
		/// InvalidPurchaseItem, NoPayMethod and UnknownError share the generic alert text and keep
		/// the UNKNOWN_ERROR test key. An Error value not listed in the switch yields an empty
		/// ErrorText with that same key.
		/// </summary>
		public CheckOutErrorInfo ErrorInfoFromResult(CheckOutPrePurchaseResult checkOutPrePurchaseResult)
		{
			var resultString = "";
			var testKey = UITestAutomation.UNKNOWN_ERROR;

			switch (checkOutPrePurchaseResult.Error)
			{
				case CheckOutPrePurchaseResultError.InvalidPurchaseItem:
				case CheckOutPrePurchaseResultError.NoPayMethod:
				case CheckOutPrePurchaseResultError.UnknownError:
					resultString = GetResString(TicketingTextResources.ALERT_UNKNOWN_ERROR);
					break;
				case CheckOutPrePurchaseResultError.LoginFailed:
					resultString = GetResString(TicketingTextResources.GUEST_CHECKOUT_LOGIN_FAILED);
					testKey = UITestAutomation.GUEST_CHECKOUT_LOGIN_FAILED;
					break;
				case CheckOutPrePurchaseResultError.Aborted:
					resultString = GetResString(TicketingTextResources.GUEST_CHECKOUT_ABORTED);
					testKey = UITestAutomation.GUEST_CHECKOUT_ABORTED;
					break;
				case CheckOutPrePurchaseResultError.NoInternetConnection:
					resultString = GetResString(TicketingTextResources.NO_INTERNET_CONNECTION_ERROR);
					testKey = UITestAutomation.NO_INTERNET_CONNECTION_ERROR;
					break;
			}

			return new CheckOutErrorInfo()
			{
				ErrorText = resultString,
				TestAutomationId = testKey
			};
		}

		public async Task<CheckOutPrePurchaseResult> CheckOut(object purchaseItem)
		{
			var multiple = false;
			var items = new List<SingleTicketModel>();
			//get amount and items

			decimal amountProduct;
			string displayAmountString;
			// A single product is wrapped in a new ShoppingCartItem with a fresh Guid, so the same
			// SingleTicketModel constructor serves both input kinds.
			if (purchaseItem is ProductItem productItem)
			{
				amountProduct = productItem.Price;
				items.Add(new SingleTicketModel(_coreApp, new ShoppingCartItem(Guid.NewGuid()) { ProductItem = productItem }, productItem.ProductRelationContainer?.PricedProducts));
				displayAmountString = string.Format(GetResString(TicketingTextResources.BUY_TICKET_NOW_FORMAT), productItem.PriceString);
			}
			else if (purchaseItem is IShoppingCart shoppingCart)
			{
				multiple = true;
				var singleShoppingCartItems = shoppingCart.GetItems().ToList();
				// The total is the sum of item prices: items at 2.50 and 3.00 give 5.50. An empty
				// cart gives 0 and takes the counter format with a count of 0.
				amountProduct = singleShoppingCartItems.Sum(s => s.ProductItem.Price);

				//items
				items.AddRange(singleShoppingCartItems.Select(s =>
					new SingleTicketModel(_coreApp, s, (s as RelationalShoppingCartItem)?.WebApiProducts) { IsTicketAddEnabled = shoppingCart.IsAddingEnabled}));

				var countString =
					singleShoppingCartItems.Count == 1
						? GetResString(TicketingTextResources.BUY_NOW_SINGLE_ITEM)
						: string.Format(GetResString(TicketingTextResources.BUY_TICKETS_NOW_WITH_COUNTER),
							singleShoppingCartItems.Count);
				// The amount uses the current culture's N format, and the non-breaking space keeps
				// the number and the euro sign together. For example, 5.5 becomes "5.50 € - "
				// followed by the count text.
				displayAmountString = $"{amountProduct:N}\u00A0€ - {countString}";
			}
			else
			{
				return CheckOutPrePurchaseResult.CreateError(CheckOutPrePurchaseResultError.InvalidPurchaseItem);
			}

			// Stays null except in the guest branch where Google Pay or Apple Pay was chosen; it
			// is then handed on in the success result.
			object paymentToCreate = null;
			// A missing session or missing credentials count as no email, so the guest flow runs.
			if (_featureFlags.HasGuestCheckout && string.IsNullOrWhiteSpace(_ticketingService.Session?.Credentials?.Email))
			{
				//checkout stuff
				var checkOutResultModel = await CheckOutPreCheck(new CheckOutResultModel(displayAmountString, amountProduct, items));

				// AccountAlreadyExisted takes the selection dialog path even when a wallet type
				// was chosen, because the second condition overrides SelectedCheckOutType.
				if (checkOutResultModel.Code == CheckOutResultCode.LoginSuccessfull || checkOutResultModel.Code == CheckOutResultCode.AccountAlreadyExisted)
				{
					if (checkOutResultModel.SelectedCheckOutType == CheckOutType.Default ||
					    checkOutResultModel.Code == CheckOutResultCode.AccountAlreadyExisted)
					{
						//allow select pay method
						var vmSet = _paymentHelper.CreatePayMethodsViewModel(
							PayMethodsViewModelInitType
								.FromGuestCheckOut);
						await _coreApp.GetService<IPresenter>().PresentDialogAsync(vmSet);
						
						// The favorite is read again after the dialog closes. If there is still
						// none, control falls through to the UnknownError result at the end of the
						// method.
						var payMethodAfterPaymentCreated = await _paymentHelper.GetFavoritePayMethodAsync();
						if (payMethodAfterPaymentCreated?.WebApiPayMethod != null)
						{
							//pay method available
							return CheckOutPrePurchaseResult.CreateSuccess(
								CheckOutPrePurchaseResultType.NewPayMethodCreated);
						}
					}
					else
					{
						//directly set paymentMethod from dialog
						if (checkOutResultModel.SelectedCheckOutType == CheckOutType.GooglePay)
							paymentToCreate = (checkOutResultModel.GuestCheckoutRegisterData as
								GooglePayGuestCheckoutRegisterPayMethodInfo)?.PaymentData;
						else if (checkOutResultModel.SelectedCheckOutType == CheckOutType.ApplePay)
							paymentToCreate = (checkOutResultModel.GuestCheckoutRegisterData as
								ApplePayGuestCheckoutRegisterPayMethodInfo)?.PaymentData;

						//prüfen, ob eine Pay Method evil hinterlegt wurde ->
						//if yes directly return success
						//else open select payment dialog 
						var payMethod = await _paymentHelper.GetFavoritePayMethodAsync();
						if (payMethod?.WebApiPayMethod == null)
						{
							// The wallet payment data is passed along, so the PaymentSelected
							// result still carries it once a pay method has been set.
							return await SetPayMethod(paymentToCreate);
						}

						return CheckOutPrePurchaseResult.CreateSuccess(
							CheckOutPrePurchaseResultType.PaymentCreatedSuccessfull, paymentToCreate);
					}
				}
				else
				{
					// AlreadyLoggedIn comes from CheckOutPreCheck when the config login check
					// passes, and here it ends as UnknownError. Codes not listed throw.
					switch (checkOutResultModel.Code)
					{
						case CheckOutResultCode.LoginFailed:
							return CheckOutPrePurchaseResult.CreateError(CheckOutPrePurchaseResultError.LoginFailed);
						case CheckOutResultCode.AlreadyLoggedIn:
						case CheckOutResultCode.AccountAlreadyExisted:
						case CheckOutResultCode.CheckOutIncomplete:
						case CheckOutResultCode.UnknownError:
						case CheckOutResultCode.SignupFailed:
							return CheckOutPrePurchaseResult.CreateError(CheckOutPrePurchaseResultError.UnknownError);
						case CheckOutResultCode.Aborted:
							return CheckOutPrePurchaseResult.CreateError(CheckOutPrePurchaseResultError.Aborted);
						case CheckOutResultCode.NoInternetConnection:
							return CheckOutPrePurchaseResult.CreateError(
								CheckOutPrePurchaseResultError.NoInternetConnection);
						default:
							throw new ArgumentOutOfRangeException();
					}
				}
			}
			else
			{
				//normaler Kauf (aktueller Kaufprozess)
				if (multiple)
				{
					// Cart purchases use the offline lookup of the favorite and, unlike single
					// tickets, do not call EnsureLogin first.
					var payMethodMultiple = await _paymentHelper.GetFavoritePayMethodOfflineAsync();

					if (payMethodMultiple?.WebApiPayMethod == null)
					{
						return await SetPayMethod();
					}
					return CheckOutPrePurchaseResult.CreateSuccess(
						CheckOutPrePurchaseResultType.AccountAlreadyExisted);
				}
				else
				{
					//Einzeltickets haben wir evtl. Google & Apple Pay. Allg. PayMethod brauchen wir nicht vorab		
					//checkedLogin haben wir bereits prüft
					var ensureLoginResult = await _loginHelper.EnsureLogin();

					//login
					if (!ensureLoginResult.Item1)
						return CheckOutPrePurchaseResult.CreateError(CheckOutPrePurchaseResultError.LoginFailed);

					// The favorite is fetched before the credential check. Even after EnsureLogin
					// reports success, an incomplete VAS Web API session is still treated as a
					// failed login.
					var payMethodSingle = await _paymentHelper.GetFavoritePayMethodAsync();
					if (!HasValidCredentials()) //incomplete login - try again
					{
						return CheckOutPrePurchaseResult.CreateError(CheckOutPrePurchaseResultError.LoginFailed);
					}

					if (payMethodSingle?.WebApiPayMethod == null)
					{
						return await SetPayMethod(paymentToCreate);
					}

					return CheckOutPrePurchaseResult.CreateSuccess(
						CheckOutPrePurchaseResultType.AccountAlreadyExisted);
				}
			}

			// Reached only from the guest branch when the pay method dialog closed without a
			// favorite pay method being available.
			return CheckOutPrePurchaseResult.CreateError(CheckOutPrePurchaseResultError.UnknownError);
		}

		/// <summary>
		/// Selects the checkout type in this order. With a login already in place, the result is
		/// AlreadyLoggedIn. With an empty type list and a default, the default runs. With exactly
		/// one type and no default, that type runs. With a default and at least one type, the
		/// overview dialog asks, and a null selection gives Aborted. Anything else, such as a null
		/// list or two types without a default, gives UnknownError.
		/// </summary>
		private async Task<CheckOutResultModel> CheckOutPreCheck(CheckOutResultModel model)
		{
			var isLoggedIn = await _config.LoginCheck();
			if (isLoggedIn)
			{
				model.Code = CheckOutResultCode.AlreadyLoggedIn;
				return model;
			}

			if (_config.AvailableCheckOutTypes?.Count == 0 && _config.DefaultCheckOut != null)
			{
				return await CheckOutAction(model, _config.DefaultCheckOut);
			}

			if (_config.AvailableCheckOutTypes?.Count == 1 && _config.DefaultCheckOut == null)
			{
				return await CheckOutAction(model, _config.AvailableCheckOutTypes.FirstOrDefault());
			}

			if (_config.DefaultCheckOut != null)
			{
				if (_config.AvailableCheckOutTypes?.Count > 0)
				{
					var overviewModel = await _config.OpenCheckOutOverviewViewModel(model);
					if (overviewModel.SelectedType != null)
					{
						return await CheckOutAction(model, overviewModel.SelectedType);
					}

					model.Code = CheckOutResultCode.Aborted;
					return model;
				}
			}

			model.Code = CheckOutResultCode.UnknownError;
			return model;

			// The outer model and checkOutResultModel are the same instance in every call, so the
			// workflow and review dialog act on the object that is returned. For the Default type,
			// Code is not set here and remains whatever the workflow left on it.
			async Task<CheckOutResultModel> CheckOutAction(CheckOutResultModel checkOutResultModel, SingleCheckOutTypeModel currentCheckOutTypeModel)
			{
				checkOutResultModel.SelectedCheckOutType = currentCheckOutTypeModel.Type;
				var userResult =
					await currentCheckOutTypeModel.CheckOutWorkFlow(model);

				//Wenn es nicht nur den Default Checkout gibt, dann gibt es eine Review Seite
				if (currentCheckOutTypeModel.Type != CheckOutType.Default)
				{
					//Apple & Google Pay mit zusätzlicher Antwort -> da Daten bereits vorhanden -> Success (evil erstellen)
					//Standard Flow for Apple & Google Pay wenn Email vorhanden

					//Discussion regarding checkout as guest: irrespective of an error, if the user provides an email address we
					//let her advance to the review form regardless of login result, registration result or payment method.
					//(And present user with the error dialog if the login process was unsuccessful.)
					if ((userResult.Error == GuestCheckOutError.None && !string.IsNullOrWhiteSpace(userResult.Model?.Email))
					    || currentCheckOutTypeModel.Type == CheckOutType.SecondDefault)
					{
						//Standard Flow
						var result =
							await _config.OpenCheckOutReviewViewModel(checkOutResultModel, currentCheckOutTypeModel.Type);

						// Code is taken from the review dialog, so that dialog decides whether the
						// guest checkout counts as a success.
						checkOutResultModel.Code = result.IsReviewSuccessful;
					}
					else if(userResult.Model == null)
					{
						// Only a null user model maps the error onto Code. When the model is
						// present but carries an error or no email, Code stays as it was. The None
						// case also leaves Code unchanged.
						switch (userResult.Error)
						{
							case GuestCheckOutError.None:
								break;
							case GuestCheckOutError.Aborted:
								checkOutResultModel.Code = CheckOutResultCode.Aborted;
								break;
							case GuestCheckOutError.NoInternetConnection:
								checkOutResultModel.Code = CheckOutResultCode.NoInternetConnection;
								break;
							case GuestCheckOutError.CheckOutIncomplete:
								checkOutResultModel.Code = CheckOutResultCode.CheckOutIncomplete;
								break;
							default:
								throw new ArgumentOutOfRangeException();
						}
					}
				}

				// Runs after Code has been settled on every non-throwing path, including aborted
				// and failed workflows.
				await currentCheckOutTypeModel.PostExecutionTask(model);

				return checkOutResultModel;
			}
		}

		/// <summary>
		/// Opens the create or update dialog, which dismisses after a selection, and then reads the
		/// favorite again to decide the result.
		/// </summary>
		private async Task<CheckOutPrePurchaseResult> SetPayMethod(object paymentData = null)
		{
			//no pay method found
			//Save or Update Pay Method dialog
			await _paymentHelper.CreateNewPayMethod(
				PayMethodsViewModelInitType.DismissAfterSelectPayMethodSync);
				
			//Evil Info zurück geben, damit man den Standard PurchaseProcess weiter ohne Fehler gehen kann  
			//This is here bc we always check at this point and a recheck is pointless
			var payMethodSingleAfterPaymentSet = await _paymentHelper.GetFavoritePayMethodAsync();
			// The dialog may close without a selection, so success requires a favorite with a
			// WebApiPayMethod.
			if (payMethodSingleAfterPaymentSet?.WebApiPayMethod == null)
			{
				return CheckOutPrePurchaseResult.CreateError(CheckOutPrePurchaseResultError.NoPayMethod);
			}

			return CheckOutPrePurchaseResult.CreateSuccess(CheckOutPrePurchaseResultType.PaymentSelected, paymentData);
		}

		/// <summary>
		/// Reads the session of the VAS Web API service, not the ticketing service session used in
		/// CheckOut. An email is required together with either a password or a token: an email with
		/// an empty password but a set token returns true, while a missing email returns false.
		/// </summary>
		public bool HasValidCredentials()
		{
			var vasApi = _coreApp.GetService<IVasWebApi>();
			var session = vasApi?.Session;

			if (session?.Credentials == null || (string.IsNullOrWhiteSpace(session?.Credentials?.Email) ||
			                                     (string.IsNullOrWhiteSpace(session?.Credentials?.Password) &&
			                                      string.IsNullOrWhiteSpace(session?.Credentials?.Token))))
				return false;

			return true;
		}
	}
}
