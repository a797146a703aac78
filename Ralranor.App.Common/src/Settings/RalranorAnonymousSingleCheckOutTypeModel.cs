/*
 * Pre and post steps for an anonymous single checkout. PreTask passes the model through unchanged
 * with NoError. PostTask signs up a pseudonymous account through the web API and saves the buyer's
 * real name, birthdate and gender locally as a pseudonymous user. It then logs in with the
 * credentials the signup returned. All of this runs inside one AsyncCommand shown with a spinner.
 */
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.VasWebApi;
using Ralranor.App.Module.VasWebApi.Models;
using Ralranor.App.Module.VasWebApi.Models.Account;
using System.Threading.Tasks;
using System;
using Ralranor.App.Core.Services;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Module.VasWebApi.WebApi;
using Ralranor.App.Module.TicketingApp.Contracts.User;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Account;
using Ralranor.App.Module.Ticketing.Contracts.User;
using Ralranor.Api.Core.Extensions;
using Ralranor.App.Common.Extensions;
using Ralranor.App.Common.ZCheckOutStuff.AuslagernTicketingService.TicketingServiceContracts;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Module.Payment;
using IUserStorage = Ralranor.App.Module.TicketingApp.Contracts.User.IUserStorage;
using Gender = Ralranor.App.Module.Ticketing.Contracts.Common.Gender;
using Credentials = Ralranor.App.Module.Ticketing.TicketingService.Models.Account.Credentials;

namespace Ralranor.App.Common.Settings
{
    public static class RalranorAnonymousSingleCheckOutTypeModel
    {
        public static Task<(GuestCheckOutError error, CheckOutResultModel checkOutResultModel)> PreTask(CheckOutResultModel checkOutResultModel)
        {
            return Task.FromResult((GuestCheckOutError.NoError, checkOutResultModel));
        }

        public static async Task<(GuestCheckOutError error, CheckOutResultModel checkOutResultModel)> PostTask(
            ICoreApp coreApp, CheckOutResultModel checkOutResultModel, Module.VasWebApi.Contracts.IVasWebApi webApi, ITicketingService ticketingService, IUserStorage userStorage, Func<Gender?, string> salutationFromGender)
        {
            // Starts as Generic, so a failed signup returns Generic and leaves the model's Code
            // unchanged; only a successful login turns it into NoError.
            var guestCheckOutError = GuestCheckOutError.Generic;



            var cmd = new AsyncCommand(async () =>
            {
                // The caller's mapping turns the possibly-null gender into the salutation text
                // sent to the web API.
                var salutation = salutationFromGender(checkOutResultModel.UserGender);

                // The request carries fixed placeholder names and culture and marks both
                // acceptances true. The buyer's actual first and last name are kept only in local
                // storage.
                WebApiResponse<SignUpPseudonymousResponse, VasWebApiError> signupResult = await webApi
                       .SignupPseudonymous(new SignUpPseudonymousRequest()
                        {
                            BirthDate = checkOutResultModel.Birthdate,
                            FirstName = "Pseu",
                            LastName = "donym",
                            Salutation = salutation,
                            CultureName = "de-De",
                            DataProtectionRulesAcceptance = true,
                            GeneralTermsAndConditionsAcceptance = true,
                            InvoiceEmail = checkOutResultModel.OrderAcceptanceMail
                        });

                if (signupResult.Success)
                {
                    var user = new Module.Ticketing.TicketingService.Models.Account.User
                    {
                        BirthDate = checkOutResultModel.Birthdate,
                        FirstName = checkOutResultModel.FirstName,
                        LastName = checkOutResultModel.LastName,
                        Gender = checkOutResultModel.UserGender,

                    };
                    // Saved before login is attempted, so the pseudonymous user stays stored even
                    // when the login fails.
                    await userStorage.SavePseudonymousUser(user);

                    // The username and password come from the signup response rather than from the
                    // buyer.
                    var credentials = new Credentials
                    {
                        Email = signupResult.Content.Username,
                        Password = signupResult.Content.Password
                    };

                    var resultLogin = await ticketingService.Login(credentials, false);

                    // A single login result sets both outputs: success gives
                    // RegistrationSuccessful with NoError, and failure gives RegistrationFailed
                    // with Generic.
                    checkOutResultModel.Code = resultLogin.Success ? CheckOutResultCode.RegistrationSuccessful : CheckOutResultCode.RegistrationFailed;
                    guestCheckOutError = resultLogin.Success ? GuestCheckOutError.NoError : GuestCheckOutError.Generic;
                }
            });

            cmd.AddSpinner(coreApp);
            // Awaiting Execute means the lambda has finished writing guestCheckOutError and the
            // model's Code before the tuple is returned.
            await cmd.Execute();

            return (guestCheckOutError, checkOutResultModel);
        }
    }
}
