using Newtonsoft.Json;
using Ralranor.TravelEnquiry.Collections;
using Ralranor.TravelEnquiry.Contracts;
using Ralranor.TravelEnquiry.Custom;
using Ralranor.TravelEnquiry.Definitions;
using Ralranor.TravelEnquiry.Helper;
using Ralranor.TravelEnquiry.Models;
using Ralranor.TravelEnquiry.Response;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;

namespace Ralranor.TravelEnquiry.Client
{
    /// <summary>
    /// The multi adapter's own settings are placeholders (empty strings, zero, "de"); its real
    /// timeout and features are taken from the contained adapters.
    /// </summary>
    public abstract class DefaultMultiTravelEnquiryClient : BaseTravelEnquiryClient, IMultiTravelEnquiryClient
    {
        /// <summary>
        /// List of different (non-empty) adapter to be used within the multi adapter
        /// </summary>
        [JsonProperty]
        protected List<BaseTravelEnquiryClient> Adapter { get; }

        /// <summary>
        /// WARNING! WILL BE DEPRECATED SOON! USE CONSTRUCTOR WITH ADAPTERCONFIGURATIONENUM!
        /// Constructor with mandatory parameter for starting adapters and additional optional parameters for a
        /// transformation (optional, default return passed data) and logging configuration.
        /// </summary>
        /// <param name="adapter">Initial list of adapter, must not be null or empty!</param>
        /// <param name="transformation">Result transformation - optional</param>
        /// <param name="loggingConfig">Logging configuration - optional</param>
        [Obsolete]
        public DefaultMultiTravelEnquiryClient(
            List<BaseTravelEnquiryClient> adapter,
            Func<PagingCollection<Connection>, PagingCollection<Connection>> transformation = null,
            LoggingConfig loggingConfig = null) : base(new TravelEnquiryClientSettings("", "", 0, "", "", "", "de", ""), loggingConfig)
        {
            // The list is stored by reference, not copied, so later changes by the caller are
            // visible to the multi adapter and to GetAdapterList.
            Adapter = adapter ?? throw new ArgumentNullException(nameof(adapter), "Initial list of adapter can not be null.");
            if (Adapter.Count == 0)
            {
                throw new InvalidOperationException("Initial list of adapter can not be empty.");
            }

            // This must run after Adapter is assigned, because it reads every contained adapter's
            // settings.
            SetupMultiAdapterSettings();

            // With no transformation given, an identity function is used, so connection results
            // pass through unchanged. stationMonitorTransformation stays null with this
            // constructor.
            if (transformation == null)
            {
                connectionResultTransformation = coll => coll;
            }
            else
            {
                connectionResultTransformation = transformation;
            }
        }

        /// <summary>
        /// Constructor with mandatory parameters for starting adapters and adapter configuration.
        /// </summary>
        /// <param name="adapter">Initial list of adapter, must not be null or empty!</param>
        /// <param name="configuration">Adapter configuration</param>
        /// <param name="loggingConfig">Logging configuration - optional</param>
        public DefaultMultiTravelEnquiryClient(
            List<BaseTravelEnquiryClient> adapter,
            AdapterConfigurationEnum configuration,
            LoggingConfig loggingConfig = null) : base(new TravelEnquiryClientSettings("", "", 0, "", "", "", "de", ""), loggingConfig)
        {
            Adapter = adapter ?? throw new ArgumentNullException(nameof(adapter), "Initial list of adapter can not be null.");
            if (Adapter.Count == 0)
            {
                throw new InvalidOperationException("Initial list of adapter can not be empty.");
            }

            // The settings merge runs before the configuration's order algorithm is applied, so
            // that algorithm is not overwritten.
            SetupMultiAdapterSettings();

            // GetCustomizationData is called three times with the same arguments; each
            // transformation may be null if the configuration gives none.
            connectionResultTransformation = AdapterConfigurationUtil.GetCustomizationData(configuration, Settings).ConnectionDataTransformation;
            stationMonitorTransformation = AdapterConfigurationUtil.GetCustomizationData(configuration, Settings).StationMonDataTransformation;
            Settings.TypedLocationOrderAlgorithm = AdapterConfigurationUtil.GetCustomizationData(configuration, Settings).TypedLocationOrderAlgorithm;
        }

        /// <summary>
        /// Get all currently started adapter from adapter list.
        /// </summary>
        /// <returns>List of all currently started adapters</returns>
        public Task<IEnquiryResponse<List<BaseTravelEnquiryClient>>> GetAdapterList()
        {
            // The live list is returned, not a copy, with a fixed OK status and no error.
            return Task.FromResult((IEnquiryResponse<List<BaseTravelEnquiryClient>>)new EnquiryResponse<List<BaseTravelEnquiryClient>>(Adapter,
                                                                                                    HttpStatusCode.OK,
                                                                                                    EnquiryError.NoError,
                                                                                                    ""));
        }

        /// <summary>
        /// Setup the multi adapter settings based on the settings for the adapter within the adapter list
        /// </summary>
        private void SetupMultiAdapterSettings()
        {
            // The multi adapter waits as long as its slowest adapter, e.g. 5000 and 12000 ms give
            // 12000. An adapter with null settings counts as 0 here.
            Settings.TimeoutInMs = Adapter.Max(client => client.Settings?.TimeoutInMs ?? 0);
            var supportedFeatures = Enum.GetValues(typeof(SupportedFeaturesEnum)).Cast<SupportedFeaturesEnum>()?.ToList();

            if (supportedFeatures != null)
            {
                foreach (var feature in supportedFeatures)
                {
                    // Every feature is cleared first, so only features that some adapter enables
                    // end up on.
                    Settings.SupportFeature(feature, false);
                }

                // This is a union across adapters: a feature is on if at least one adapter enables
                // it. Only true entries are selected, so First() in each group is always true.
                // Unlike the timeout step, this dereferences Settings with no null check.
                var featuresToSet = (Adapter.SelectMany(client => client.Settings.Features.Where(feature => feature.Value))
                                         .GroupBy(feature => feature.Key)
                                         .Select(featureGroup => featureGroup.First())
                                         .ToList())
                                         ?? new List<KeyValuePair<SupportedFeaturesEnum, bool>>();

                foreach (var feature in featuresToSet)
                {
                    Settings.SupportFeature(feature.Key, feature.Value);
                }
            }
        }

        /// <summary>
        /// Get an instance of the travel enquiry helper which provides additional features (like layers) for the
        /// travel enquiry adapter.
        /// </summary>
        /// <returns>
        /// TravelEnquiryHelperclass Provides
        /// 1. Extra adapter layers
        /// 2. Implementation of the cached adapter methods
        /// 3. Functionality to explicitly clear the cache.
        /// </returns>
        public override TravelEnquiryHelper GetTravelEnquiryHelper()
        {
            return new TravelEnquiryHelper(this);
        }
    }
}
