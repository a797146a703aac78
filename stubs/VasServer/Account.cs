// Stand-in for the ticket-shop web API: accounts (sign-up, pseudonymous sign-up, login, single sign-on login and logout, confirmation mail, customer data, self-disclosure, addresses, passwords, delete, pay methods), kept in memory for the run.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Ralranor.App.Module.VasWebApi;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Models.Account;
using Ralranor.App.Module.VasWebApi.Models.NorraviaSSO;
using Ralranor.App.Module.VasWebApi.Models.Shop;

namespace VasServer
{
    internal sealed class Account
    {
        public string LoginName { get; set; }
        public string Password { get; set; }
        public bool IsPseudonymous { get; set; }

        /// <summary>
        /// A new e-mail of the single sign-on that is not confirmed yet (SingleSignOn.cs).
        /// </summary>
        public bool Unconfirmed { get; set; }
        public Customer Customer { get; set; }
        public List<Address> Addresses { get; } = new List<Address>();
        public List<VasWebApiPayMethod> PayMethods { get; } = new List<VasWebApiPayMethod>();
        public int CreditStock { get; set; }
    }

    internal sealed class Session
    {
        public string LoginName { get; set; }
        public DateTime Expires { get; set; }
    }

    internal sealed partial class Api
    {
        private int _idents;

        /// <summary>
        /// Accounts by login name (the e-mail, or the user name of a pseudonymous account).
        /// </summary>
        public Dictionary<string, Account> Accounts { get; } = new Dictionary<string, Account>(StringComparer.OrdinalIgnoreCase);

        public Dictionary<string, Session> Tokens { get; } = new Dictionary<string, Session>();

        private string NextIdent(string prefix) => prefix + (++_idents);

        private static ApiError SignUpError(SignUpErrors error, string message) => Bad(VasWebApiErrorCodeType.Signup, (int)error, message);

        private void AddAccount()
        {
            _routes["Account/SignUp"] = call =>
            {
                SignUp(call.Body<SignUpUserData>(), null);
                return new NoContent();
            };
            _routes["Account/Upgrade"] = call => Upgrade(call.User, call.Body<SignUpUserData>());
            _routes["Account/SignUpWithAddress"] = call =>
            {
                var model = call.Body<SignUpWithAddressModel>();
                return SignUp(model.SignUp, model.Addresses).Addresses.FirstOrDefault();
            };
            _routes["Account/SignUpPseudonymous"] = call =>
            {
                var request = call.Body<SignUpPseudonymousRequest>();
                if (request.GeneralTermsAndConditionsAcceptance != true || request.DataProtectionRulesAcceptance != true)
                {
                    throw SignUpError(SignUpErrors.GeneralTermsAndConditionsAndDataProtectionRulesNotAccepted, "Terms and data protection rules must be accepted.");
                }

                var account = NewAccount(NextIdent("pseudonym-"), Guid.NewGuid().ToString("N") + "A1", request.InvoiceEmail, request.FirstName,
                    request.LastName, request.Salutation, request.BirthDate, request.Gender);
                account.IsPseudonymous = true;
                return new SignUpPseudonymousResponse { Username = account.LoginName, Password = account.Password };
            };
            // Sign-in is an outside service; this stand-in knows the accounts signed up in this run.
            // An account of the single sign-on has its password there, whose pages approve
            // (SingleSignOn.cs): the password given for it (the PIN reset asks for one) is approved.
            _routes["Account/Login"] = call =>
            {
                var credentials = call.Authorization;
                var colon = credentials?.IndexOf(':') ?? -1;
                if (colon < 0 || !Accounts.TryGetValue(credentials.Substring(0, colon), out var account) ||
                    account.Password != null && account.Password != credentials.Substring(colon + 1))
                {
                    throw new ApiError(HttpStatusCode.Unauthorized, VasWebApiErrorCodeType.Login, (int)LoginErrors.LoginFailed, "E-mail or password is wrong.");
                }

                return StartSession(account);
            };
            // The single sign-on's calls: a one-time code of the sign-in pages (SingleSignOn.cs)
            // becomes a session; the rest answer as the account calls do.
            _routes["NorraviaSso2Controller/Login"] = call =>
            {
                var code = call.Body<LoginRequestModel>().AuthenticationCode ?? "";
                if (!SsoCodes.Remove(code, out var loginName) || !Accounts.TryGetValue(loginName, out var account))
                {
                    throw new ApiError(HttpStatusCode.Unauthorized, VasWebApiErrorCodeType.Login, (int)SsoErrorCodes.UserNameOrPasswordWrong, "The code is unknown or used.");
                }

                if (account.Unconfirmed)
                {
                    throw new ApiError(HttpStatusCode.Unauthorized, VasWebApiErrorCodeType.Login, (int)LoginErrors.CustomerNotEnabled, "The e-mail is not confirmed yet.");
                }

                return StartSession(account);
            };
            // No mail leaves this stand-in: the link in it counts as followed once it is asked for.
            _routes["Account/NorraviaSendConfirmMail"] = call =>
            {
                if (!Accounts.TryGetValue(call.Body<NorraviaConfirmMailData>().Email ?? "", out var account))
                {
                    throw Bad(VasWebApiErrorCodeType.Account, (int)SignUpErrors.NotFound, "No account with this e-mail.");
                }

                account.Unconfirmed = false;
                return new NoContent();
            };
            // The self-disclosure: the customer's stored data, as a document the browser shows.
            _routes["Gdpr/RightOfAccess"] = call => new RightOfAccessResponse
            {
                Url = "data:application/json;base64," + Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(
                    Newtonsoft.Json.JsonConvert.SerializeObject(CustomerOf(call.User), Json)))
            };
            _routes["NorraviaSso2Controller/LoginExpress"] = _routes["Account/Login"];
            _routes["NorraviaSso2Controller/SignUp"] = _routes["Account/SignUp"];
            _routes["NorraviaSso2Controller/Logout2"] = call =>
            {
                Tokens.Remove(call.Authorization ?? "");
                return new NoContent();
            };
            _routes["NorraviaSso2Controller/GetCustomerStatus"] = call => Accounts.TryGetValue(call.Query("emailAddress") ?? "", out var account)
                ? new CustomerStatus { CustomerExists = true, CustomerInactive = account.Unconfirmed }
                : new CustomerStatus();
            _routes["Account/GetCustomerStatus"] = call => new CustomerStatus { CustomerExists = Accounts.ContainsKey(call.Query("email") ?? "") };
            _routes["Account/CustomerData"] = call =>
            {
                var account = call.User;
                if (call.HasBody)
                {
                    // The e-mail and customer number stay; the rest is the customer's to change.
                    var posted = call.Body<Customer>();
                    posted.EMail = account.Customer.EMail;
                    posted.CustomerNumber = account.Customer.CustomerNumber;
                    posted.Adresses = null;
                    account.Customer = posted;
                }

                return CustomerOf(account);
            };
            _routes["NorraviaSso2Controller/GetCustomerData"] = _routes["NorraviaSso2Controller/SaveCustomerData"] = _routes["Account/CustomerData"];
            _routes["Account/Addresses"] = call =>
            {
                var all = !Enum.TryParse<AddressTypes>(call.Query("Type"), true, out var type) || type == AddressTypes.CustomerMainAddress;
                return call.User.Addresses.Where(a => all || a.Type == type).ToList();
            };
            _routes["Account/CreateAddress"] = call =>
            {
                var address = call.Body<Address>();
                address.Ident = NextIdent("A");
                call.User.Addresses.Add(address);
                return address;
            };
            _routes["Account/EditAddress"] = call =>
            {
                var address = call.Body<Address>();
                var addresses = call.User.Addresses;
                var index = addresses.FindIndex(a => a.Ident == address.Ident);
                if (index < 0)
                {
                    throw Bad(VasWebApiErrorCodeType.Address, (int)EditAddressErrors.AddressNotFound, "No such address.");
                }

                addresses[index] = address;
                return address;
            };
            _routes["Account/ChangePassword"] = call =>
            {
                var account = call.User;
                var change = call.Body<ChangePasswordData>();
                if (change.OldPassword != account.Password)
                {
                    throw Bad(VasWebApiErrorCodeType.Account, (int)LoginErrors.InvalidLoginData, "The old password is wrong.");
                }

                CheckPassword(change.NewPassword);
                account.Password = change.NewPassword;
                return new NoContent();
            };
            // No mail leaves this stand-in; an unknown address is the only error.
            _routes["Account/ForgotPassword"] = call => Accounts.ContainsKey(call.Body<ForgotPasswordData>().Email ?? "")
                ? new NoContent()
                : throw Bad(VasWebApiErrorCodeType.ForgotPassword, (int)SignUpErrors.NotFound, "No account with this e-mail.");
            _routes["Account/DeleteCustomer"] = call =>
            {
                var account = call.User;
                var email = call.Body<DeleteCustomerModel>().Email;
                if (!string.Equals(email, account.LoginName, StringComparison.OrdinalIgnoreCase) &&
                    !string.Equals(email, account.Customer.EMail, StringComparison.OrdinalIgnoreCase))
                {
                    throw Bad(VasWebApiErrorCodeType.Account, (int)SignUpErrors.InvalidEmail, "The e-mail is not the signed-in customer's.");
                }

                return Delete(account);
            };
            _routes["Account/Deregister"] = call => Delete(call.User);
            _routes["Account/PayMethods"] = call => call.User.PayMethods;
            _routes["Account/RegisterPaymethod"] = call =>
            {
                var account = call.User;
                var model = call.Body<RegisterPayMethodModel>();
                var payMethod = new VasWebApiPayMethod
                {
                    Ident = NextIdent("PM"),
                    ChargeCardType = model.ChargeCardType,
                    Holder = $"{model.Firstname} {model.Lastname}".Trim(),
                    Info = model.Info,
                    ExternalReferenceNumber = model.AccountId,
                    ExternalCustomerNumber = account.Customer.CustomerNumber
                };
                account.PayMethods.Add(payMethod);
                return payMethod;
            };
            _routes["Account/HidePayMethod"] = call =>
            {
                var ident = call.Body<HidePayMethodRequestModel>().PayMethodIdent;
                if (string.IsNullOrEmpty(ident))
                {
                    throw Bad(VasWebApiErrorCodeType.HidePayMethods, (int)HidePayMethodErrors.PayMethodIdentMissing, "No pay method given.");
                }

                return call.User.PayMethods.RemoveAll(p => p.Ident == ident) > 0
                    ? new NoContent()
                    : throw Bad(VasWebApiErrorCodeType.HidePayMethods, (int)HidePayMethodErrors.RequestedPayMethodNotFound, "No such pay method.");
            };
        }

        private LoginData StartSession(Account account)
        {
            var token = Guid.NewGuid().ToString("N");
            Tokens[token] = new Session { LoginName = account.LoginName, Expires = DateTime.Now.AddHours(12) };
            return new LoginData
            {
                Token = token,
                ExpirationDate = Tokens[token].Expires,
                Customer = CustomerOf(account),
                IsPseudonymous = account.IsPseudonymous,
                Addresses = account.Addresses
            };
        }

        private Account SignUp(SignUpUserData data, IEnumerable<Address> addresses)
        {
            CheckSignUp(data);
            var account = NewAccount(data.Email, data.Password, data.Email, data.FirstName, data.LastName, data.Salutation, data.BirthDate, data.Gender);
            TakeSignUp(account, data, addresses);
            return account;
        }

        /// <summary>
        /// A pseudonymous account becomes one with the e-mail and password given; its orders and
        /// sessions stay with it.
        /// </summary>
        private NoContent Upgrade(Account account, SignUpUserData data)
        {
            if (!account.IsPseudonymous)
            {
                throw SignUpError(SignUpErrors.AccountActive, "The account is signed up already.");
            }

            CheckSignUp(data);
            Accounts.Remove(account.LoginName);
            foreach (var entry in Orders.Values.Where(o => o.LoginName == account.LoginName)) entry.LoginName = data.Email;
            foreach (var session in Tokens.Values.Where(t => t.LoginName == account.LoginName)) session.LoginName = data.Email;
            account.LoginName = data.Email;
            account.Password = data.Password;
            account.IsPseudonymous = false;
            Accounts[data.Email] = account;
            account.Customer.EMail = data.Email;
            account.Customer.Firstname = data.FirstName ?? account.Customer.Firstname;
            account.Customer.Lastname = data.LastName ?? account.Customer.Lastname;
            account.Customer.Salutation = data.Salutation ?? account.Customer.Salutation;
            account.Customer.BirthDate = data.BirthDate ?? account.Customer.BirthDate;
            account.Customer.Gender = data.Gender ?? account.Customer.Gender;
            TakeSignUp(account, data, null);
            return new NoContent();
        }

        private void CheckSignUp(SignUpUserData data)
        {
            if (string.IsNullOrWhiteSpace(data.Email) || string.IsNullOrEmpty(data.Password))
            {
                throw SignUpError(SignUpErrors.EmailOrPasswordMissing, "E-mail and password are needed.");
            }

            if (data.GeneralTermsAndConditionsAcceptance != true)
            {
                throw SignUpError(SignUpErrors.GeneralTermsAndConditionsNotAccepted, "The terms must be accepted.");
            }

            if (data.DataProtectionRulesAcceptance != true)
            {
                throw SignUpError(SignUpErrors.DataProtectionRulesNotAccepted, "The data protection rules must be accepted.");
            }

            if (Accounts.ContainsKey(data.Email))
            {
                throw SignUpError(SignUpErrors.SignUpHasAlreadyBeenDoneForThisEmailAddress, "This e-mail has an account already.");
            }

            CheckPassword(data.Password);
        }

        /// <summary>
        /// The sign-up's contact data; its postal address becomes the billing address.
        /// </summary>
        private void TakeSignUp(Account account, SignUpUserData data, IEnumerable<Address> addresses)
        {
            account.Customer.Telephone = data.PhoneNumber;
            account.Customer.Country = data.CountryCode;
            account.Customer.Addition = data.Addition;
            account.Customer.MarketingByMailAccepted = data.MarketingByMailAcceptance;
            account.Customer.MarketingByMailAcceptanceDate = data.MarketingByMailAcceptance == true ? DateTime.Now : (DateTime?)null;
            var added = (addresses ?? Enumerable.Empty<Address>()).ToList();
            if (!string.IsNullOrWhiteSpace(data.Street) || !string.IsNullOrWhiteSpace(data.City))
            {
                added.Insert(0, new Address
                {
                    Type = AddressTypes.BillingAddressFsv, Salutation = data.Salutation, Firstname = data.FirstName, Lastname = data.LastName,
                    Street = data.Street, HouseNumber = data.HouseNumber, Zip = data.Zip, City = data.City, Email = data.Email,
                    BirthDate = data.BirthDate, Addition = data.Addition
                });
            }

            added.ForEach(a => a.Ident = NextIdent("A"));
            account.Addresses.AddRange(added);
        }

        private Account NewAccount(string loginName, string password, string email, string firstName, string lastName, string salutation,
            DateTime? birthDate, Gender? gender)
        {
            var now = DateTime.Now;
            var account = new Account
            {
                LoginName = loginName,
                Password = password,
                Customer = new Customer
                {
                    CustomerNumber = NextIdent("K"), EMail = email ?? loginName, Firstname = firstName, Lastname = lastName,
                    Salutation = salutation, BirthDate = birthDate, Gender = gender,
                    GeneralTermsAndConditionsAccepted = true, GeneralTermsAndConditionsAcceptanceDate = now,
                    DataProtectionRulesAccepted = true, DataProtectionRulesAcceptanceDate = now
                }
            };
            Accounts[loginName] = account;
            return account;
        }

        /// <summary>
        /// The catalogue's password rules.
        /// </summary>
        private void CheckPassword(string password)
        {
            var rules = Catalogue.PasswordRules;
            if (string.IsNullOrEmpty(password) || password.Length < rules.MinPasswordLength || password.Length > rules.MaxPasswordLength)
            {
                throw SignUpError(SignUpErrors.PasswordTooShortOrTooLong, $"The password needs {rules.MinPasswordLength} to {rules.MaxPasswordLength} characters.");
            }

            if (password.Count(char.IsDigit) < rules.NumericCharacterCount || password.Count(char.IsUpper) < rules.UpperCharacterCount ||
                password.Count(c => rules.ValidSpecialCharacters.Contains(c)) < rules.SpecialCharacterCount)
            {
                throw SignUpError(SignUpErrors.PasswordTooWeak, "The password is too weak.");
            }
        }

        private Customer CustomerOf(Account account)
        {
            account.Customer.Adresses = account.Addresses.ToList();
            return account.Customer;
        }

        private NoContent Delete(Account account)
        {
            Accounts.Remove(account.LoginName);
            foreach (var token in Tokens.Where(t => t.Value.LoginName == account.LoginName).Select(t => t.Key).ToList())
            {
                Tokens.Remove(token);
            }

            foreach (var number in Orders.Where(o => o.Value.LoginName == account.LoginName).Select(o => o.Key).ToList())
            {
                Orders.Remove(number);
            }

            return new NoContent();
        }
    }
}
