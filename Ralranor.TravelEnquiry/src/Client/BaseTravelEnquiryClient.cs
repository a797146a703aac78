using Newtonsoft.Json;
using Ralranor.TravelEnquiry.Collections;
using Ralranor.TravelEnquiry.Contracts;
using Ralranor.TravelEnquiry.Custom;
using Ralranor.TravelEnquiry.Definitions;
using Ralranor.TravelEnquiry.Helper;
using Ralranor.TravelEnquiry.Models;
using Ralranor.TravelEnquiry.Response;
using Ralranor.TravelEnquiry.Utilities;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Threading.Tasks;

namespace Ralranor.TravelEnquiry.Client
{
    /// <summary>
    /// Base or Abstract class for all travel enquiry adapters to inherit from.
    /// Offers a default implementation for all adapter methods.
    /// </summary>
    public class BaseTravelEnquiryClient : ITravelEnquiryClient
    {
        /// <summary>
        /// Logger to log error messages
        /// </summary>
        [JsonProperty]
        protected TravelEnquiryLogger Log { get; }

        /// <summary>
        /// Travel enquiry adapter settings
        /// </summary>
        [JsonProperty]
        public TravelEnquiryClientSettings Settings { get; }

        /// <summary>
        /// Unique identifier for the travel enquiry adapter (md5 hash calculated from url, auth, version, relative path)
        /// </summary>
        [JsonProperty]
        public string Identifier { get; private set; }

        /// <summary>
        /// Data that should be used to customize logic of the adapter
        /// </summary>
        [JsonProperty]
        public ICustomizationData CustomData { get; private set; }

        /// <summary>
        /// Function that is used to transform api connection response to common Response object
        /// </summary>
        protected Func<PagingCollection<Connection>, PagingCollection<Connection>> connectionResultTransformation;

        /// <summary>
        /// Function that is used to transform api station monitor response to common response object
        /// </summary>
        protected Func<List<StationEvent>, List<StationEvent>> stationMonitorTransformation;

        /// <summary>
        /// WARNING! WILL BE DEPRECATED SOON! USE CONSTRUCTOR WITH ADAPTERCONFIGURATIONENUM!
        /// Constructor of the abstract/base travel enquiry adapter.
        /// Sets up the logger if the logging config is present
        /// and sets the settings and identifier into the corresponding properties.
        /// </summary>
        /// <param name="settings">The travel enquiry adapter settings</param>
        /// <param name="loggingConfig">The logging configuration</param>
        [Obsolete]
        public BaseTravelEnquiryClient(TravelEnquiryClientSettings settings, LoggingConfig loggingConfig = null)
        {
            // Without a logging config, Log stays null, so derived adapters must null-check it
            // before logging.
            if (loggingConfig != null)
            {
                Log = new TravelEnquiryLogger(loggingConfig);
            }
            else
            {
                Log = null;
            }

            Settings = settings;
            // With null settings, Identifier is left unset (null) and only CustomData gets a
            // value.
            if (Settings != null)
            {
                // The four values are joined with no separator, so different splits of the same
                // text give the same identifier, e.g. RelativePath "a" with Version "1" matches
                // RelativePath "1a" with an empty Version.
                string hashInputString =
                    Settings.BaseUrl + Settings.Authentication + Settings.Version + Settings.RelativePath;

                // The MD5 instance is created per call and disposed right after hashing, so none
                // is shared between adapters or threads.
                using (var md5 = MD5.Create())
                {
                    Identifier = HashCodeHelper.GetMd5Hash(md5, hashInputString);
                }
            }

            // The obsolete constructor leaves Settings untouched apart from storing it; no
            // features are switched off and no tariffs or algorithms are copied in.
            CustomData = new CustomizationData();
        }

        /// <summary>
        /// Constructor of the abstract/base travel enquiry adapter.
        /// Sets up the logger if the logging config is present,
        /// generates custom data (if adapter config is provided)
        /// and sets the updated settings and identifier into the corresponding properties.
        /// </summary>
        /// <param name="settings">Travel enquiry adapter settings</param>
        /// <param name="config">Adapter configuration</param>
        /// <param name="loggingConfig">Logging configuration</param>
        public BaseTravelEnquiryClient(
            TravelEnquiryClientSettings settings,
            AdapterConfigurationEnum config,
            LoggingConfig loggingConfig = null)
        {
            // A null logging config leaves Log null here as well.
            if (loggingConfig != null)
            {
                Log = new TravelEnquiryLogger(loggingConfig);
            }
            else
            {
                Log = null;
            }

            Settings = settings;
            // Null settings leave Identifier unset, but the steps after this block still
            // dereference Settings, so this constructor needs non-null settings to finish.
            if (Settings != null)
            {
                // This must match the obsolete constructor's hash input exactly, or the same
                // provider would get a different Identifier depending on which constructor built
                // it.
                string hashInputString =
                    Settings.BaseUrl + Settings.Authentication + Settings.Version + Settings.RelativePath;

                using (var md5 = MD5.Create())
                {
                    Identifier = HashCodeHelper.GetMd5Hash(md5, hashInputString);
                }
            }

            // The customization data is looked up from the settings before they are changed below,
            // so it sees the caller's original values.
            CustomData = AdapterConfigurationUtil.GetCustomizationData(config, settings);

            // Features are only switched off here, never on; a feature the settings already
            // disable stays disabled even if the configuration lists nothing.
            foreach (var feature in CustomData.UnsupportedFeatures)
            {
                Settings.SupportFeature(feature, false);
            }

            // These four settings are replaced outright by the configuration's values rather than
            // merged with what the caller passed in.
            Settings.SupportedTariffs = CustomData.SupportedTariffs;
            Settings.AdditionalParameters = CustomData.AdditionalParameters;
            Settings.TransportDisplayNameAlgorithm = CustomData.TransportDisplayNameAlgorithm;
            Settings.TypedLocationOrderAlgorithm = CustomData.TypedLocationOrderAlgorithm;
        }

        /// <summary>
        /// Default implementation (non-operational) of
        /// 1. Location lookup for a given typed location (wrapper around 'location')
        /// 2. Location verification or completion for a given typed location and fill it with missing data
        /// </summary>
        /// <param name="queryPoint">An already typed location</param>
        /// <param name="rParams">Additional per-request parameter config</param>
        /// <exception cref="NotImplementedException"></exception>
        public virtual Task<IEnquiryResponse<List<TypedLocation>>> GetLocations(TypedLocation queryPoint, RequestParams rParams)
        {
            // Each default method throws, so callers only get a result from adapters that override
            // it.
            throw new NotImplementedException();
        }

        /// <summary>
        /// Default implementation (non-operational) of Location verification or completion for a given typed location
        /// </summary>
        /// <param name="queryPoint">An already typed location</param>
        /// <param name="rParams">Additional per-request parameter config</param>
        /// <exception cref="NotImplementedException"></exception>
        public virtual Task<IEnquiryResponse<TypedLocation>> VerifyOrCompleteLocation(TypedLocation queryPoint, RequestParams rParams)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Default implementation (non-operational) of Search for connections in a given time window
        /// </summary>
        /// <param name="start">Start location, can be station, poi, or address</param>
        /// <param name="destination">Destination location, can be station, poi, or address</param>
        /// <param name="vias">Via locations, can be empty list, can be station, poi, or address</param>
        /// <param name="rParams">Additional per-request parameter config</param>
        /// <exception cref="NotImplementedException"></exception>
        public virtual Task<IEnquiryResponse<PagingCollection<Connection>>> GetConnections(TravelPoint start, TravelPoint destination, TravelPoint[] vias, RequestParams rParams)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Default implementation of Search for connections based on external result
        /// </summary>
        /// <param name="externalResult">External result to create connection(s) of</param>
        /// <exception cref="NotImplementedException"></exception>
        public virtual Task<IEnquiryResponse<PagingCollection<Connection>>> GetConnections(string externalResult)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Default implementation (non-operational) of Search for connections later in time
        /// </summary>
        /// <param name="reference">The reference must be gotten from the connections received in a previous response</param>
        /// <exception cref="NotImplementedException"></exception>
        public virtual Task<IEnquiryResponse<PagingCollection<Connection>>> GetNextConnections(ConnectionRef reference)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Default implementation (non-operational) of Search for connections earlier than the time window described by a reference
        /// </summary>
        /// <param name="reference">The reference must be gotten from the connections received in a previous response</param>
        /// <exception cref="NotImplementedException"></exception>
        public virtual Task<IEnquiryResponse<PagingCollection<Connection>>> GetPreviousConnections(ConnectionRef reference)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Default implementation (non-operational) Search for stationboard/station monitor
        /// </summary>
        /// <param name="station">Station location, can be station, poi, or address</param>
        /// <param name="rParams">Additional per-request parameter config</param>
        /// <exception cref="NotImplementedException"></exception>
        public virtual Task<IEnquiryResponse<List<StationEvent>>> GetStationMonitor(TypedLocation station, RequestParams rParams)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Default implementation (non-operational) Update connection
        /// </summary>
        /// <param name="conn">Connection to update</param>
        /// <exception cref="NotImplementedException"></exception>
        public virtual Task<IEnquiryResponse<Connection>> UpdateConnection(Connection conn)
        {
            throw new NotImplementedException();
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
        public virtual TravelEnquiryHelper GetTravelEnquiryHelper()
        {
            // The base class gives no helper; adapters that want layers or caching must override
            // this.
            throw new NotImplementedException();
        }
    }
}
