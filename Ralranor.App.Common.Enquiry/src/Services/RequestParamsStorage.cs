/*
 * Persists the user's last request parameters under one key-value database key and copies a
 * configured subset of them back into a new request. All three public methods depend on the
 * SaveEnquiryRequestParams feature flag: with it off, nothing is written, GetRequestParams returns
 * null and SetSavedRequestParams returns its input untouched. Reading prefers the obsolete stored
 * format and falls back to RequestParamsDatabaseEntry, while writing uses only the latter.
 */
using System;
using Ralranor.App.Common.Enquiry.Contracts;
using Ralranor.App.Common.Enquiry.Database.KeyValueEntries;
using Ralranor.App.Core.Contracts;
using Ralranor.Api.Core.Contracts;
using Ralranor.TravelEnquiry.Definitions;
using Ralranor.TravelEnquiry.Models;

namespace Ralranor.App.Common.Enquiry.Services
{
    public class RequestParamsStorage : IRequestParamsStorage
    {
        private const string SavedRequestParamsDbKey = "SavedRequestParams";

        private readonly IFeatureFlags _featureFlags;
        private readonly IKeyValueDatabase _database;

        private readonly SaveableRequestParams _saveableRequestParams;
        /// <summary>
        /// Used when no config is passed; it holds the same four flags as
        /// RequestParamsStorageConfig's default.
        /// </summary>
        private SaveableRequestParams _defaultSaveableRequestParams =>
            SaveableRequestParams.Interchanges | SaveableRequestParams.Obstacles | SaveableRequestParams.WalkingSpeed | SaveableRequestParams.MoT;

        public RequestParamsStorage(IFeatureFlags featureFlags, IKeyValueDatabase database, RequestParamsStorageConfig requestParamsStorageConfig = null)
        {
            _featureFlags = featureFlags;
            _database = database;

            _saveableRequestParams =
                requestParamsStorageConfig?.SaveableRequestParams ?? _defaultSaveableRequestParams;
        }

        /// <summary>
        /// Overwrites fields on currentParams itself and returns that same instance. Example: with
        /// Interchanges | WalkingSpeed configured, only MaxInterchanges and WalkingSpeed come from
        /// the saved values, while Obstacles and MoT settings stay as the caller set them.
        /// </summary>
        public RequestParams SetSavedRequestParams(RequestParams currentParams)
        {
            var savedSearchParams = GetRequestParams();

            if (savedSearchParams == null)
            {
                return currentParams;
            }

            // Walks every member of the enum and skips those not in the configured set; a member
            // with no case below throws ArgumentOutOfRangeException.
            foreach (SaveableRequestParams value in Enum.GetValues(_saveableRequestParams.GetType()))
            {
                if (!_saveableRequestParams.HasFlag(value)) continue;
                switch (value)
                {
                    case SaveableRequestParams.Interchanges:
                        currentParams.MaxInterchanges = savedSearchParams.MaxInterchanges;
                        break;
                    case SaveableRequestParams.Obstacles:
                        currentParams.Obstacles = savedSearchParams.Obstacles;
                        break;
                    case SaveableRequestParams.WalkingSpeed:
                        currentParams.WalkingSpeed = savedSearchParams.WalkingSpeed;
                        break;
                    case SaveableRequestParams.MoT:
                        // Saved modes are applied through IncludeMoT and ExcludeMoT on top of the
                        // current ones rather than replacing them, with exclusions applied after
                        // inclusions.
                        foreach (var includedMoT in savedSearchParams.IncludedMoT)
                        {
                            currentParams.IncludeMoT(includedMoT);
                        }

                        foreach (var excludedMoT in savedSearchParams.ExcludedMoT)
                        {
                            currentParams.ExcludeMoT(excludedMoT);
                        }
                        break;
                    default:
                        throw new ArgumentOutOfRangeException(nameof(value), value, null);
                }
            }

            return currentParams;
        }

        public RequestParams GetRequestParams()
        {
            if (_featureFlags.SaveEnquiryRequestParams)
            {
                // The same key is tried in the obsolete format first; only a null result leads to
                // reading the newer entry type.
                var requestParams = _database.GetObsoleteValue<RequestParams>(SavedRequestParamsDbKey);

                if (requestParams == null)
                {
                    var requestParamsDatabaseEntry = _database.GetValue<RequestParamsDatabaseEntry>(SavedRequestParamsDbKey);

                    if (requestParamsDatabaseEntry == null)
                    {
                        return null;
                    }

                    requestParams = requestParamsDatabaseEntry.ToRequestParams();
                }

                return requestParams;
            }

            return null;
        }

        public void SaveRequestParams(RequestParams requestParams)
        {
            if (_featureFlags.SaveEnquiryRequestParams)
                _database.SetValue(SavedRequestParamsDbKey, RequestParamsDatabaseEntry.FromRequestParams(requestParams));
        }
    }
}
