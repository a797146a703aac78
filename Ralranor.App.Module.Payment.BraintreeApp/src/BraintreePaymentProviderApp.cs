/*
 * Supplies the app-side data that the Braintree payment flow asks for: the billing address, the
 * online ticket request, endpoint statistics and whether to send an order confirmation. The
 * billing address is taken from the stored user's addresses first, then from a loader in the
 * config, else null. Building the ticket request and the statistics is handed to
 * AppOnlineTicketRequestModelHelper, along with the injected services. The confirmation choice
 * comes from app settings when a settings helper exists, otherwise from the base provider.
 */
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Logging;
using Ralranor.App.Module.Payment.Braintree;
using Ralranor.App.Module.PaymentApp;
using Ralranor.App.Module.TicketingApp.Contracts.User;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Models.Payment;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using System.Linq;
using System.Threading.Tasks;

namespace Ralranor.App.Module.Payment.BraintreeApp
{
    /// <summary>
    /// Abstract, so only a concrete subclass can be created and used as a provider.
    /// </summary>
    public abstract class BraintreePaymentProviderApp : BraintreePaymentProvider
    {
        private readonly IUserStorage _userStorage;
        private readonly ISettingsHelper _settingsHelper;
        private readonly ISystemInfoHelper _systemInfoHelper;
        private readonly IPlatformService _platformService;

        /// <summary>
        /// No argument is checked here; a null user storage or settings helper is handled later by
        /// skipping that source.
        /// </summary>
        protected BraintreePaymentProviderApp(IVasWebApi webApi, IUserStorage userStorage, ISettingsHelper settingsHelper, ISystemInfoHelper systemInfoHelper, IPlatformService platformService, IAppLog logger, BraintreePaymentsConfig config) : base(webApi, logger, config)
        {
            _userStorage = userStorage;
            _settingsHelper = settingsHelper;
            _systemInfoHelper = systemInfoHelper;
            _platformService = platformService;
        }

        protected override async Task<PayMethodBillingAddress> GetBillingAddress()
        {
            if (_userStorage is not null)
            {
                var user = await _userStorage.GetUserAsync();
                if (user is not null)
                {
                    var addresses = user.Addresses;
                    if (addresses is not null)
                    {
                        // A Primary address wins over list order, so [Billing, Primary] yields the
                        // second entry; with no Primary the first is used, and an empty list
                        // yields null and falls through to the config loader.
                        var address = addresses.FirstOrDefault(adr => adr.AddressType == Ralranor.App.Module.Ticketing.Contracts.User.AddressType.Primary) ?? addresses.FirstOrDefault();
                        if (address is not null)
                        {
                            // AddressType is always Json, and a null salutation becomes "Sir".
                            return new PayMethodBillingAddress()
                            {
                                AddressType = VasWebApi.Models.Shop.AddressType.Json,
                                Street = address.Street,
                                Zip = address.Zip,
                                City = address.City,
                                Firstname = address.Firstname,
                                Lastname = address.Lastname,
                                HouseNumber = address.HouseNumber,
                                Salutation = address.Salutation ?? "Sir"
                            };
                        }
                    }
                }
            }

            // Reached only when no user address was found; the loader's result is returned
            // unchanged, even if null.
            if (Config.LoadLogPayBillingAddress is not null)
            {
                var result = await Config.LoadLogPayBillingAddress();
                return result;
            }

            return null;
        }

        protected override EndpointStatistic? CreateEndpointStatistic(IPaymentProviderPayModel payModel) => AppOnlineTicketRequestModelHelper.CreateEndpointStatistic(this, payModel, _systemInfoHelper, _platformService);

        protected override async Task<OnlineTicketRequest> CreateOnlineTicketRequest(IPaymentProviderPayModel payModel)
        {
            var otr = await AppOnlineTicketRequestModelHelper.CreateOnlineTicketRequest(_userStorage, WebApi, payModel);
            return otr;
        }

        protected override async Task<bool?> HasToSendOrderConfirmation()
        {
            if(_settingsHelper is not null)
            {
                var setting = await _settingsHelper.GetSetting(SettingProperty.SendOrderEmails);
                // A missing setting gives null here, and the base provider is not asked.
                return setting?.IsUsed;
            }

            return await base.HasToSendOrderConfirmation();
        }
    }
}
