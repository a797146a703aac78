/*
 * Drives the Android Google Pay and Braintree providers along their real screen path. Each test
 * builds a HostActivity and exposes it as the view of the top presentation through Presenter. It
 * then calls Pay with a PayModel and checks both the intent the provider started and the returned
 * result. Stub-made services answer members from their Answers dictionary, keyed by member name or
 * by get_ plus a property name. They log every call in Calls, so a test can assert that a service
 * method was never reached. BraintreeFragment.Answer is static shared state, so any test that sets
 * it must clear it again.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using Android.Content;
using Android.Gms.Wallet;
using Android.Runtime;
using AndroidX.AppCompat.App;
using Com.Braintreepayments.Api;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Module.Payment;
using Ralranor.App.Module.Payment.Braintree;
using Ralranor.App.Module.Payment.Braintree.Droid;
using Ralranor.App.Module.Payment.GooglePay;
using Ralranor.App.Module.Payment.GooglePayApp;
using Ralranor.App.Module.TicketingApp.Resources;
using Ralranor.App.Module.VasWebApi;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Contracts.Payment;
using Ralranor.App.Module.VasWebApi.Models.Braintree;
using Ralranor.App.Module.VasWebApi.Models.Payment;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using Ralranor.App.Module.VasWebApi.WebApi;
using Ralranor.Tests.Payment;
using Xunit;

namespace Ralranor.Tests.DroidPayment
{
    /// <summary>The Android payment providers against the SDK stand-ins, whose buyer cancels unless a test answers.</summary>
    public class DroidPaymentTests
    {
        /// <summary>The top screen: keeps the intent it starts and lets the host stand-in run it.</summary>
        private sealed class HostActivity : AppCompatActivity, IPlatformView
        {
            /// <summary>
            /// Holds the last intent passed to StartActivity, so the Google Pay test can read the
            /// extras of the sheet the provider opened.
            /// </summary>
            public Intent Started;
            public bool IsDialog { get; set; }
            public Task DismissView(bool triggeredByDismissAllViews = false) => Task.CompletedTask;
            public void UnbindView() { }

            /// <summary>
            /// Records the intent first, then forwards it to the base so the started activity still
            /// runs.
            /// </summary>
            public override void StartActivity(Intent intent)
            {
                Started = intent;
                base.StartActivity(intent);
            }
        }

        /// <summary>
        /// Builds a presenter whose TopPresentation.PlatformView returns the given view; the
        /// property getters are answered through the get_ keys of each stub.
        /// </summary>
        private static IPresenter Presenter(IPlatformView view)
        {
            var presentation = Stub.Create<IPresentation>(out var fakePresentation);
            fakePresentation.Answers["get_PlatformView"] = _ => view;
            var presenter = Stub.Create<IPresenter>(out var fakePresenter);
            fakePresenter.Answers["get_TopPresentation"] = _ => presentation;
            return presenter;
        }

        /// <summary>
        /// Order number 7 and pay method ident PM are fixed; only the charge card type and the
        /// total vary per test.
        /// </summary>
        private static PaymentProviderPayModel PayModel(ChargeCardTypeEnum type, decimal amount) => new PaymentProviderPayModel
        {
            PayMethod = new VasWebApiPayMethod { Ident = "PM", ChargeCardType = type },
            Order = new Order { OrderNumber = 7, TotalAmount = amount }
        };

        [Fact]
        public async Task GooglePay_Pay_SheetGetsOrderAmountAndMerchant_CancelledSheetIsUnknownError()
        {
            var activity = new HostActivity();
            var coreApp = Stub.Create<ICoreApp>(out var fakeApp);
            fakeApp.Answers["GetService"] = _ => Presenter(activity);
            var webApi = Stub.Create<IVasWebApi>(out var fakeWeb);
            fakeWeb.Answers["get_Environment"] = _ => new VasWebApiEnvironment { TargetSystem = TargetSystem.Prod };
            var config = new GooglePayConfig { UnknownError = new TextResourceApp("unknown"), MerchantName = "Shop", GetMerchantId = () => "M-1", GetPayPalMerchantId = () => "PP-1" };
            var provider = new GooglePayPaymentProviderApp(coreApp, webApi, null, Stub.Create<ISystemInfoHelper>(out _), null, config, null);

            // A total of 7.059 shows that the sheet gets the amount cut to two places, 7.05, not
            // rounded to 7.06.
            var result = await provider.Pay(PayModel(ChargeCardTypeEnum.GooglePay, 7.059m));
            var sheet = activity.Started;

            // The Prod target system must yield the wallet production environment, and the
            // merchant id and PayPal id come from the config delegates.
            Assert.Equal(("7.05", "M-1", "Shop", "PP-1", WalletConstants.EnvironmentProduction),
                (sheet.GetStringExtra("Amount"), sheet.GetStringExtra("Merchant"), sheet.GetStringExtra("MerchantName"), sheet.GetStringExtra("PayPalPayeeMerchantId"), sheet.GetIntExtra("Environment", -1)));
            // With no answer the sheet counts as cancelled, which this provider reports as
            // UnknownError with the config's unknown text, and the order logging call is never
            // made.
            Assert.Equal((false, PayError.UnknownError, "unknown"), (result.Success, result.Error, result.ErrorMessageCode?.Key));
            Assert.DoesNotContain(fakeWeb.Calls, c => c.Name == "StartPayOrderLogPay");
        }

        [Theory]
        [InlineData(false, "canceled")]
        [InlineData(true, "unknown")]
        public async Task Braintree_PayPal_CancelledOrFailedDropIn_IsPaymentErrorWithoutOrder(bool sdkError, string expectedText)
        {
            var appContext = Stub.Create<IAppContext>(out var fakeApp);
            fakeApp.Answers["get_Presenter"] = _ => Presenter(new HostActivity());
            var webApi = Stub.Create<IVasWebApi>(out var fakeWeb);
            fakeWeb.Answers["BrainTreeClientToken"] = _ => Task.FromResult(WebApiResponse<ClientTokenResponseModel, VasWebApiError>.CreateSuccessResponse(
                new Uri("http://127.0.0.1/"), null, "", HttpStatusCode.OK, new ClientTokenResponseModel { ClientToken = "token" }));
            var config = new BraintreePaymentsConfig { UserCanceledPayment = new TextResourceApp("canceled"), UnknownErrorText = new TextResourceApp("unknown") };
            var provider = new AndroidBraintreePaymentProvider(appContext, config, webApi, null, null, null, null, null);
            // Only the error case sets the static hook, so the fragment posts a Java exception
            // instead of the default cancel.
            if (sdkError)
                BraintreeFragment.Answer = (fragment, requestCode) => fragment.PostCallback(new Java.Lang.Exception(IntPtr.Zero, JniHandleOwnership.DoNotTransfer));
            try
            {
                var result = await provider.Pay(PayModel(ChargeCardTypeEnum.PayPal, 12m));

                // A plain cancel gives the UserCanceledPayment text and an SDK exception gives the
                // UnknownErrorText; in both cases PayOrderBraintree is never called.
                Assert.Equal((false, expectedText), (result.Success, result.ErrorMessageCode?.Key));
                Assert.DoesNotContain(fakeWeb.Calls, c => c.Name == "PayOrderBraintree");
            }
            finally
            {
                // Reset in finally because Answer is static and would otherwise carry the error
                // case into later tests.
                BraintreeFragment.Answer = null;
            }
        }
    }
}
