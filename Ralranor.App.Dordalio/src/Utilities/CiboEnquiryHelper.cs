/*
 * Stores and reads, for each signed-in user, whether the Cibo enquiry decision overlay should stay
 * hidden, and shows that overlay when it is allowed. Every user's choice is kept in one list of
 * SwitchSettingsDbEntry under a single key of the key-value database, and each entry is matched by
 * the string that SessionUserId builds. DisplayCiboDecisionOverlay checks the stored choice and
 * the feature flags through ShouldCiboDecisionOverleayBeDisplayed, then presents the dialog and
 * returns its answer. SetCiboDecisionOverlayStateForCurrentUser reads the list, changes or adds
 * the user's entry and writes the whole list back.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.App.Common.ProductPresentation.ProductDialog;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Dordalio.Settings;
using Ralranor.App.Dordalio.ViewModels.CiboViewModels.Overlays;
using Ralranor.TravelEnquiry.Models;

namespace Ralranor.App.Dordalio.Utilities
{
    public class CiboEnquiryHelper
    {
        /// <summary>
        /// These services are resolved from the CoreApp container in the constructor, so they must
        /// be registered before a helper is created.
        /// </summary>
        private IVasWebApi _webApi;
        private IKeyValueDatabase _database;
        private IFeatureFlags _featureFlags;

        /// <summary>
        /// One key holds the entries of all users, which are told apart by their User field and not
        /// by the key.
        /// </summary>
        const string ShowCiboEnquiryDecisionOverlayDbKey = "ShowCiboEnquiryDecisionOverlayDbKey";

        public CiboEnquiryHelper()
        {
            _webApi = CoreApp.Resolve<IVasWebApi>();
            _database = CoreApp.Resolve<IKeyValueDatabase>();
            _featureFlags = CoreApp.Resolve<IFeatureFlags>();
        }

        public async Task<bool> SetCiboDecisionOverlayStateForCurrentUser(bool state)
        {
            var values = await _database.GetValuesAsync<SwitchSettingsDbEntry>(
                ShowCiboEnquiryDecisionOverlayDbKey);

            // A missing list is replaced by an empty one, so the first user's entry can be added
            // and stored.
            values ??= new List<SwitchSettingsDbEntry>();

            var setting = new SwitchSettingsDbEntry()
                          {
                              DontShowAgain = state,
                              User = SessionUserId()
                          };

            // If several entries share the user id, only the first one is changed.
            var entry = values.FirstOrDefault(n => n.User == SessionUserId());

            if(entry != null)
            {
                entry.DontShowAgain = state;
            }
            else
            {
                values.Add(setting);
            }

            // The full list goes back, including other users' entries, and the result is whatever
            // the database reports.
            return await _database
                         .SetValuesAsync(ShowCiboEnquiryDecisionOverlayDbKey, values);
        }

        public async Task<bool> DisplayCiboDecisionOverlay(TypedLocation startLocation)
        {
            // When the overlay is not shown, the classic ticket shop is used.
            bool shouldUseClassicTicketShop = true;
            if(await ShouldCiboDecisionOverleayBeDisplayed())
            {
                var decisionVm = new CiboEnquiryDecisionOverlay(CoreApp.Resolve<IAppContext>(), startLocation);
                // The choice is read only after the awaited presentation has completed.
                await CoreApp.Resolve<IAppContext>().Presenter.PresentDialogAsync(decisionVm);
                shouldUseClassicTicketShop = decisionVm.ShouldUseClassicTicketShop;
            }
            return shouldUseClassicTicketShop;
        }

        /// <summary>
        /// Reads synchronously. It returns the current user's DontShowAgain, or false when there is
        /// no list or no matching entry.
        /// </summary>
        public bool GetCiboEnquiryDecisionOverlayState()
        {
            var state = false;

            var values = _database
                         .GetValues<SwitchSettingsDbEntry>
                             (ShowCiboEnquiryDecisionOverlayDbKey);

            if(values != null)
            {
                var entry = values.FirstOrDefault(n => n.User == SessionUserId());
                if(entry != null)
                {
                    state = entry.DontShowAgain;
                }
            }

            return state;
        }

        /// <summary>
        /// The overlay needs both a stored flag that allows it (no entry counts as allowed) and
        /// feature flags of type DordalioFeatureFlags with HasCiboNrw set.
        /// </summary>
        private async Task<bool> ShouldCiboDecisionOverleayBeDisplayed()
        {
            bool canBeShown = true;
            var values = await _database
                               .GetValuesAsync<SwitchSettingsDbEntry>(
                                    ShowCiboEnquiryDecisionOverlayDbKey);

            if(values != null)
            {
                SwitchSettingsDbEntry entryForCurrentUser = values.FirstOrDefault(
                    n => n.User == SessionUserId());
                if(entryForCurrentUser != null)
                {
                    canBeShown = !entryForCurrentUser.DontShowAgain;
                }
            }

            // The type pattern fails for null or for any other IFeatureFlags type, and the overlay
            // then stays hidden.
            return canBeShown && (_featureFlags is DordalioFeatureFlags dordalioFlags) &&
                   dordalioFlags.HasCiboNrw;
        }

        /// <summary>
        /// The key is the session credentials' email, or else the login customer's EMail, followed
        /// by CurrentType. For example, email "u" and type "T" give "uT". When neither email is
        /// set, the null formats as empty and the key is CurrentType alone.
        /// </summary>
        string SessionUserId() => string.Format(
            "{0}{1}", _webApi.Session?.Credentials?.Email ??
                      _webApi.Session?.LoginData?.Customer?.EMail, DordalioCommonInitialization.CurrentType);
    }
}
