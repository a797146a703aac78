/*
 * Sets up the anonymous (Basic) checkout option by wrapping a title, CheckOutType.Basic, two flags
 * and a pre-task and post-task pair into a SingleCheckOutTypeModel. The pre-task passes the model
 * through unchanged. The post-task signs up a pseudonymous account using the data collected on the
 * review screen and stores the user locally. It then logs in with the returned credentials and
 * reports the outcome both as the returned error value and in model.Code. While the signup runs,
 * its command and a status text are handed to an ICommandProgressViewModel.
 */
using Ralranor.App.Common;
using Ralranor.App.Common.Commands;
using Ralranor.App.Common.Extensions;
using Ralranor.App.Common.ZCheckOutStuff.AuslagernTicketingService.TicketingServiceContracts;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Module.Payment;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.Contracts.User;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Account;
using Ralranor.App.Module.VasWebApi;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Models.Account;
using System;
using System.Threading.Tasks;
using Gender = Ralranor.App.Module.Ticketing.Contracts.Common.Gender;
using Credentials = Ralranor.App.Module.Ticketing.TicketingService.Models.Account.Credentials;
using IUserStorage = Ralranor.App.Module.TicketingApp.Contracts.User.IUserStorage;

namespace Ralranor.App.Dordalio.Settings.CheckOut
{
    public static class DordalioRalranorAnonymousSingleCheckOutTypeModel
    {
        public static SingleCheckOutTypeModel Create(
            IAppContext app,
            IVasWebApi webApi,
            ITicketingService ticketingService,
            IUserStorage userStorage)
        {
            // The lambda captures the services, so PostTask can reach them even though
            // SingleCheckOutTypeModel only passes the model.
            return new SingleCheckOutTypeModel(
                app.GetResString(DordalioText.CHECKOUT_ANONYMOUS_TITLE),
                 CheckOutType.Basic,
                true,
                true,
                PreTask,
                model => PostTask(model, app, webApi, ticketingService, userStorage));
        }

        /// <summary>
        /// Does no validation: it returns a completed task holding NoError and the same model
        /// instance.
        /// </summary>
        private static Task<(GuestCheckOutError validationError, CheckOutResultModel model)> PreTask(
            CheckOutResultModel checkOutResultModel)
        {
            return Task.FromResult<(GuestCheckOutError validationError, CheckOutResultModel model)>((
                GuestCheckOutError.NoError, checkOutResultModel));
        }

        /// <summary>
        /// The result starts as Unknown and becomes NoError only when both signup and login
        /// succeed. If signup fails, no user is saved and model.Code is left as it was.
        /// </summary>
        private static async Task<(GuestCheckOutError validationError, CheckOutResultModel model)> PostTask(
            CheckOutResultModel checkOutResultModel,
            IAppContext app,
            IVasWebApi webApi,
            ITicketingService ticketingService,
            IUserStorage userStorage)
        {
            var result = GuestCheckOutError.Unknown;
            var signupCommand = new AsyncCommand(async () =>
            {
                // The entered names are not sent here; fixed placeholder names go instead. The
                // consent flags are hard-coded to true. Any gender other than Male gets the
                // salutation "Madam".
                var signupResult = await webApi.SignupPseudonymous(new SignUpPseudonymousRequest
                {
                    BirthDate = checkOutResultModel.Birthdate,
                    FirstName = "Pseu",    // must be send to back end
                    LastName = "donym",    // must be send to back end
                    Salutation = checkOutResultModel.UserGender == Gender.Male ? "Sir" : "Madam",
                    CultureName = "de-De",
                    DataProtectionRulesAcceptance = true,
                    GeneralTermsAndConditionsAcceptance = true,
                    InvoiceEmail = checkOutResultModel.OrderAcceptanceMail,
                });

                if (signupResult.Success)
                {
                    // Unlike the signup request, the locally stored user keeps the real names
                    // entered on the review screen.
                    var user = new User
                    {
                        BirthDate = checkOutResultModel.Birthdate,
                        FirstName = checkOutResultModel.FirstName,
                        LastName = checkOutResultModel.LastName,
                        Gender = checkOutResultModel.UserGender,
                    };

                    await userStorage.SavePseudonymousUser(user);
                    // The login uses the username and password that the signup response returned,
                    // not anything the user typed.
                    var creds = new Credentials
                    {
                        Email = signupResult.Content.Username,
                        Password = signupResult.Content.Password
                    };

                    var login = await ticketingService.Login(creds, false);
                    // A failed login sets LoginAbortion, but the pseudonymous user stays stored.
                    checkOutResultModel.Code = login.Success
                        ? CheckOutResultCode.Succeeded
                        : CheckOutResultCode.LoginAbortion;

                    result = login.Success ? GuestCheckOutError.NoError : GuestCheckOutError.Unknown;
                }
            });

            // The progress view model gets the command and status text before the command is run.
            var commadVm = app.Resolve<ICommandProgressViewModel>();
            commadVm.Command = signupCommand;
            commadVm.Status = app.GetResString(Text.Checkout_CommandInfo);
            // Awaiting here means the returned result reflects what the command set.
            await signupCommand.Execute();

            return (result, checkOutResultModel);
        }
    }
}
