/*
 * Adapts the VAS invoice payment provider to the app by filling in its overridable steps: endpoint
 * statistics and online ticket requests come from AppOnlineTicketRequestModelHelper, using the
 * injected system, platform and user services. Whether to send an order confirmation is read from
 * a settings helper when one is supplied.
 */
using Ralranor.App.Core.Contracts;
using Ralranor.App.Module.Payment.VASInvoice;
using Ralranor.App.Module.PaymentApp;
using Ralranor.App.Module.TicketingApp.Contracts.User;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using System.Threading.Tasks;

namespace Ralranor.App.Module.Payment.VASInvoiceApp
{
    public class VASInvoicePaymentProviderApp : VASInvoicePaymentProvider
    {
        private readonly IUserStorage _userStorage;
        private readonly IPlatformService _platformService;
        private readonly ISystemInfoHelper _systemInfoHelper;
        private readonly ISettingsHelper _settingsHelper;

        /// <summary>
        /// User storage and the settings helper are optional and stay null when omitted; the other
        /// dependencies are always expected.
        /// </summary>
        public VASInvoicePaymentProviderApp(IVasWebApi webApi, ISystemInfoHelper systemInfoHelper, IPlatformService platformService, IUserStorage userStorage = null, ISettingsHelper settingsHelper = null) : base(webApi)
        {
            _userStorage = userStorage;
            _systemInfoHelper = systemInfoHelper;
            _platformService = platformService;
            _settingsHelper = settingsHelper;
        }

        protected override EndpointStatistic CreateEndpointStatistic(IPaymentProviderPayModel payModel)
        {
            return AppOnlineTicketRequestModelHelper.CreateEndpointStatistic(this, payModel, _systemInfoHelper, _platformService);
        }

        protected override async Task<OnlineTicketRequest> CreateOnlineTicketRequest(IPaymentProviderPayModel payModel)
        {
            // _userStorage is passed through as is, so it may be null if the constructor received
            // none.
            return await AppOnlineTicketRequestModelHelper.CreateOnlineTicketRequest(_userStorage, _webApi, payModel);
        }
     
        protected override async Task<bool?> HasToSendOrderConfirmation()
        {
            // With a settings helper present, the answer comes only from the setting: a missing
            // setting yields null rather than falling back to the base result.
            if (_settingsHelper != null)
            {
                var setting = await _settingsHelper.GetSetting(SettingProperty.SendClientOrderConfirmations);
                return setting?.IsUsed;
            }
            // Reached only when no settings helper was injected.
            return await base.HasToSendOrderConfirmation();
        }

    }
}
