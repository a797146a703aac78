/*
 * Shared base for user-tracking helpers. It hashes an email into a hex SHA-256 identifier and
 * reports input-field validation errors to the user tracker. Both error-reporting methods do
 * nothing unless the user-tracker feature flag is on and a tracker was injected. Field names and
 * error texts are resolved as tracking strings through the resources cache. The page path comes
 * from the page association when one is present, otherwise from the presenter's own path. The
 * product-category and pay-method lookups are virtual and return null here.
 */
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Core.Logging;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.UserTracking;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Module.Ticketing.Contracts.User;
using Ralranor.App.Module.VasWebApi.Contracts.Payment;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;

namespace Ralranor.App.Common.UserTracker
{
    public abstract class BaseUserTrackerHelper : IUserTrackerHelper
    {
        private readonly IPresenter _presenter;
        private readonly IResourcesCacheService _resourcesCacheService;
        private readonly IFeatureFlags _featureFlags;
        private readonly IUserTracker _userTracker;
        private readonly IUserTrackerPageAssociation _pageAssociation;

        /// <summary>
        /// Virtual with a null default, so a derived helper can map a price level id to a tracking
        /// category.
        /// </summary>
        public virtual string GetUserTrackerPurchaseProductCategory(string priceLevelId) { return null; }

        public virtual string GetPayMethodName(ChargeCardTypeEnum type) { return null; }

        protected ICoreApp CoreApp { get; }

        /// <summary>
        /// The tracker and page association are optional. Without a tracker the Evaluate methods do
        /// nothing, and without a page association the presenter's plain PresentationPath is
        /// reported.
        /// </summary>
        public BaseUserTrackerHelper(ICoreApp coreApp, IPresenter presenter, IResourcesCacheService resourcesCacheService, IFeatureFlags featureFlags, IUserTracker userTracker = null, IUserTrackerPageAssociation pageAssociation = null)
        {
            CoreApp = coreApp;
            _presenter = presenter;
            _resourcesCacheService = resourcesCacheService;
            _featureFlags = featureFlags;
            _userTracker = userTracker;
            _pageAssociation = pageAssociation;
        }

        public string GenerateHashFromEmail(string email)
        {
            // A null, empty or whitespace email gives an empty string instead of a hash.
            if (!string.IsNullOrWhiteSpace(email))
            {
                using (var sha256 = SHA256.Create())
                {
                    // The UTF-8 bytes are hashed exactly as given, so a difference in letter case
                    // or surrounding spaces changes the result.
                    var bytes = sha256.ComputeHash(Encoding.UTF8.GetBytes(email));

                    var sb = new StringBuilder();
                    for (var i = 0; i < bytes.Length; i++)
                    {
                        // Each of the 32 hash bytes becomes two lowercase hex digits, giving 64
                        // characters; for example, byte 10 becomes "0a".
                        sb.Append(bytes[i].ToString("x2"));
                    }

                    return sb.ToString();
                }
            }

            return "";
        }

        public async Task EvaluateTextInputItems(List<TextInputItem> inputItems)
        {
            if (_featureFlags.HasUserTracker && _userTracker != null)
            {
                if (inputItems?.Count > 0)
                {
                    // Nothing is tracked when every item is valid and shows no error. Otherwise
                    // only the items with ErrorEnabled set are reported, each in its own tracking
                    // call.
                    var allValid = inputItems.All(item => item.IsInputValid && !item.ErrorEnabled);
                    if (!allValid)
                    {
                        foreach (var item in inputItems)
                        {
                            if (item.ErrorEnabled)
                            {
                                // A missing HintId is only logged, and the item is still reported
                                // with whatever the cache returns for it.
                                if (item.HintId == null)
                                {
                                    CoreApp.AppLog.Error($"UserTracking ----- keine HintId fürs Feld zugewiesen");
                                }

                                var fieldName = _resourcesCacheService.GetTrackingString(item.HintId);
                                // A null result from the cache becomes an empty message.
                                var errorMessage = _resourcesCacheService.GetTrackingString(item.Error?.Error) ?? "";

                                // The path is computed again for each reported item, from the
                                // presenter's current stack.
                                var presentationPath = _pageAssociation == null ? 
                                    _presenter.PresentationPath :
                                    await _pageAssociation.ConvertPagePath(_presenter.CurrentPresentationStack);

                                await _userTracker.TrackUserInputErrorMessages(fieldName, errorMessage, presentationPath);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Tracks only when errorEnabled is true and an error resource is given.
        /// </summary>
        public async Task EvaluateTextInputItem(ITextResource fieldNameEnum, ITextResource error, bool errorEnabled)
        {
            if (_featureFlags.HasUserTracker && _userTracker != null)
            {
                // A null field resource is only logged, and tracking still proceeds when an error
                // is present.
                if (fieldNameEnum == null) { CoreApp.AppLog.Error($"UserTracking ----- keine HintId fürs Feld zugewiesen"); }

                if (errorEnabled && error != null)
                {
                    var fieldName = _resourcesCacheService.GetTrackingString(fieldNameEnum);
                    var errorMessage = _resourcesCacheService.GetTrackingString(error);

                    var presentationPath = _pageAssociation == null ?
                        _presenter.PresentationPath :
                        await _pageAssociation.ConvertPagePath(_presenter.CurrentPresentationStack);

                    await _userTracker.TrackUserInputErrorMessages(fieldName, errorMessage, presentationPath);
                }
            }
        }
    }
}
