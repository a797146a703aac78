/*
 * Builds the signed-in checkout option. Its single task awaits a login check and turns the
 * (success, loginTypeChanged) pair into a result code on the model and a guest-checkout error. The
 * lambda captures app, so the login helper is resolved each time the task runs, not when the
 * option is created.
 */
using Ralranor.App.Common;
using Ralranor.App.Common.Extensions;
using Ralranor.App.Common.ZCheckOutStuff.AuslagernTicketingService.TicketingServiceContracts;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Module.Payment;
using System;
using System.Threading.Tasks;

namespace Ralranor.App.Dordalio.Settings.CheckOut
{
    /// <summary>
    /// Checkout option for a signed-in customer: it makes sure the user is logged in and maps the
    /// outcome onto the result code.
    /// </summary>
    public static class DordalioDefaultSingleCheckOutTypeModel
    {
        public static SingleCheckOutTypeModel Create(IAppContext app)
        {
            // Unlike the guest option, only one task delegate is passed here.
            return new SingleCheckOutTypeModel(
                app.GetResString(DordalioText.CHECKOUT_DEFAULT_CHECKOUT_TITLE),
                CheckOutType.Default,
                true,
                true,
                checkOutResultModel => DefaultTasks(checkOutResultModel, app));
        }

        private static async Task<ValueTuple<GuestCheckOutError, CheckOutResultModel>> DefaultTasks(
            CheckOutResultModel checkOutResultModel,
            IAppContext app)
        {
            (bool success, bool loginTypeChanged) ensureLogin =
                await app.Resolve<ILoginHelper>().EnsureLogin();
            // Unknown is the starting value; only the two success branches replace it with
            // NoError, and the failure branches reassign the same value.
            var guestCheckOutError = GuestCheckOutError.Unknown;
            // A failed login always lands here, so the third branch, which also needs success to
            // be false, is never reached.
            if (ensureLogin.success == false)
            {
                checkOutResultModel.Code = CheckOutResultCode.LoginAbortion;
                guestCheckOutError = GuestCheckOutError.Unknown;
            }
            else if (ensureLogin.success && ensureLogin.loginTypeChanged == false)
            {
                guestCheckOutError = GuestCheckOutError.NoError;
                // A successful login with the type unchanged, (true, false), yields CheckedOut,
                // while (true, true) falls to the else branch and yields Succeeded.
                checkOutResultModel.Code = CheckOutResultCode.CheckedOut;
            }
            else if (ensureLogin.success == false && ensureLogin.loginTypeChanged)
            {
                checkOutResultModel.Code = CheckOutResultCode.LoginTypeChanged;
                guestCheckOutError = GuestCheckOutError.Unknown;
            }
            else
            {
                guestCheckOutError = GuestCheckOutError.NoError;
                checkOutResultModel.Code = CheckOutResultCode.Succeeded;
            }

            // The model is changed in place and returned, so its Code is the same on the argument
            // and in the tuple.
            return (guestCheckOutError, checkOutResultModel);
        }
    }
}
