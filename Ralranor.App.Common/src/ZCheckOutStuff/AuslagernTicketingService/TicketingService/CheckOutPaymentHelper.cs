/*
 * Starts a guest checkout with a payment provider and copies the returned payer data into the
 * checkout model. GetPayMethodTask wraps the work in an AsyncCommand attached to a command
 * progress view model. The command checks connectivity, builds type-specific parameters through
 * GetCheckOutParameters and calls GuestCheckoutStart. Its lambda writes the outcome into captured
 * local variables, which are read only after the command has been awaited.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Common.Commands;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Module.Payment;
using Ralranor.App.Module.Payment.BaseImplementations.ApplePay;
using Ralranor.App.Module.Payment.BaseImplementations.GooglePay;
using Ralranor.App.Module.Payment.Braintree;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Common.ZCheckOutStuff.AuslagernTicketingService.TicketingServiceContracts;

namespace Ralranor.App.Common.ZCheckOutStuff.AuslagernTicketingService.TicketingService
{
   public class CheckOutPaymentHelper : ICheckOutPaymentHelper
	{
        readonly IResourcesCacheService _resourcesCacheService;
        private readonly IConnectivityChecker _connectivityChecker;


		public CheckOutPaymentHelper(
			IResourcesCacheService resourcesCacheService,
			IConnectivityChecker connectivityChecker)
		{
			_resourcesCacheService = resourcesCacheService;
			_connectivityChecker = connectivityChecker;
		}




        /// <summary>
        /// Returns the error code together with the same model instance, updated in place, on
        /// success, or together with null on any failure.
        /// </summary>
        public async Task<(GuestCheckOutError checkOutError, CheckOutResultModel checkOutResultModel)> GetPayMethodTask(
			ICoreApp coreApp,
			CheckOutResultModel checkOutResultModel,
			string payMethodName,
			IGuestCheckoutPaymentProvider paymentProvider)
        {
		    IGuestCheckOutPayMethodResult guestCheckOutResult = null;
            // Starts as OtherReasion and keeps that value unless the command lambda assigns
            // another one.
            var errorResult = GuestCheckOutError.OtherReasion;

            var c = new AsyncCommand(async (cmd, prm) =>
            {
				// The localized in-progress text has the pay method name substituted into its
				// format placeholder.
				cmd.Status = string.Format(_resourcesCacheService.GetResString(Text.REGISTER_PAY_METHOD_IN_PROGRESS),payMethodName);

                var checkConnectionResult = await _connectivityChecker.CheckConnectionAsync();
                // Only NoNetwork ends the flow here; any other connectivity result goes on to the
                // provider call.
                if (checkConnectionResult == ConnectivityError.NoNetwork)
                {
                    errorResult = GuestCheckOutError.NoNetwork;
					cmd.Successfull = false;
					return;
                }

                var checkOutParameters = GetCheckOutParameters(checkOutResultModel);
                var startResultModel = await paymentProvider.GuestCheckoutStart(checkOutParameters);

                // Success needs both NoError and register info, because the register info supplies
                // the name and email that are copied into the model later.
                if (startResultModel.Error == GuestCheckOutError.NoError && startResultModel.RegisterPayMethodInfo != null)
				{
					guestCheckOutResult = startResultModel;
					errorResult = GuestCheckOutError.NoError;
					cmd.Successfull = true;
					return;
                }

                // A NoError start without register info is passed back as OtherReasion with a null
                // model.
                errorResult = startResultModel.Error == GuestCheckOutError.NoError
                    ? GuestCheckOutError.OtherReasion
                    : startResultModel.Error;
				cmd.Successfull = false;
			});

			// The command is attached to the progress view model before Execute runs, with
			// RedirectExternal set to true.
			var commandProgressViewModel = coreApp.GetService<ICommandProgressViewModel>();
            commandProgressViewModel.Command = c;
            commandProgressViewModel.RedirectExternal = true;

            // The captured guestCheckOutResult and errorResult are read only after this await,
            // once the lambda has set them.
            await c.Execute();

			// guestCheckOutResult is non-null only when the lambda's success branch ran, so this
			// block runs only for a successful start.
			if (guestCheckOutResult != null)
			{
				checkOutResultModel.FirstName = guestCheckOutResult.RegisterPayMethodInfo.FirstName;
				checkOutResultModel.LastName = guestCheckOutResult.RegisterPayMethodInfo.LastName;
				checkOutResultModel.PayMethodName = payMethodName;
				checkOutResultModel.Email = guestCheckOutResult.RegisterPayMethodInfo.Email;
				checkOutResultModel.GuestCheckoutRegisterData = guestCheckOutResult.RegisterPayMethodInfo;
				checkOutResultModel.GuestCheckoutPaymentProvider = paymentProvider;

                return (errorResult, checkOutResultModel);
            }

			return (errorResult, null);
		}

		/// <summary>
		/// Maps the selected checkout type to provider parameters. PayPal gets empty PayPal
		/// parameters, Apple Pay gets the price plus one name and price entry per product, and
		/// Google Pay gets only the price. AmazonPay, Default and SecondDefault return null, which
		/// is passed to GuestCheckoutStart unchanged. Any other type throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		PayMethodParameters GetCheckOutParameters(CheckOutResultModel checkOutModel)
		{
			//paypal
			if (checkOutModel.SelectedCheckOutType == CheckOutType.PayPal)
			{
				return new PayPalGuestCheckOutPayMethodParameters();
			}

			//applePay
			if (checkOutModel.SelectedCheckOutType == CheckOutType.ApplePay)
			{
                var applePay = new ApplePayGuestCheckOutParameters
                {
                    Amount = checkOutModel.Price,
                    Products = checkOutModel.Products.Select(p => new GuestCheckOutProductInfo(p.ProductName, p.Price)).ToList()
                };

			    return applePay;
			}

			//googlePay
			if (checkOutModel.SelectedCheckOutType == CheckOutType.GooglePay)
			{
				var googlePay = new GooglePayGuestCheckOutParameters
				{
					Amount = checkOutModel.Price
				};

				return googlePay;
			}

			//amazonPay
			if (checkOutModel.SelectedCheckOutType == CheckOutType.AmazonPay)
            {
                return null;
            }

            //logPay
            if (checkOutModel.SelectedCheckOutType == CheckOutType.Default || checkOutModel.SelectedCheckOutType == CheckOutType.SecondDefault)
			{
				return null;
			}

			throw new ArgumentOutOfRangeException(nameof(checkOutModel.SelectedCheckOutType), checkOutModel.SelectedCheckOutType, null);
		}
    }
}
