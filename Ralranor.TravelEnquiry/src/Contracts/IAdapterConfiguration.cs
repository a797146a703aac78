using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralranor.TravelEnquiry.Client;
using Ralranor.TravelEnquiry.Collections;
using Ralranor.TravelEnquiry.Definitions;
using Ralranor.TravelEnquiry.Models;

namespace Ralranor.TravelEnquiry.Contracts
{
    /// <summary>
    /// Per-configuration hooks and data that the TravelEnquiry supplies to an adapter, keyed by
    /// AdapterConfiguration.
    /// </summary>
    public interface ICustomizationData
    {
        /// <summary>
        /// Delivered by the TravelEnquiry
        /// </summary>
        AdapterConfigurationEnum AdapterConfiguration { get; }

        /// <summary>
        /// A PreferenceIDs that is taken into the request (defines if one a stop will be taken into account or not)
        /// </summary>
        List<string> PreferredIfopts { get; set; }

        /// <summary>
        /// a list of unsupported features of an adapter configuration (e.q. Haifas Xml Connections doesn´t support StopEvents) 
        /// </summary>
        List<SupportedFeaturesEnum> UnsupportedFeatures { get; }

        /// <summary>
        /// Influence the connection responses after they are de-serialized
        /// </summary>
        Func<PagingCollection<Connection>, PagingCollection<Connection>> ConnectionDataTransformation { get; }

        /// <summary>
        /// Influence the station monitor responses after they are de-serialized
        /// </summary>
        Func<List<StationEvent>, List<StationEvent>> StationMonDataTransformation { get; set; }

        /// <summary>
        /// Gibt die Liste unterstützter Tarife weiter
        /// </summary>
        List<string> SupportedTariffs { get; }


        ///<summary>
        /// Gibt parameter an die Anfrage weiter
        /// </summary>
        List<IndividualRequestParameter> AdditionalParameters { get; }

        /// <summary> 
        /// A function that provides the name of a journey as displayed to the user (this includes e.g. distinct lists of trips sections)
        /// </summary>
        Func<Transport, Task<string>> TransportDisplayNameAlgorithm { get; }

        /// <summary>
        /// A function that orders a list of TypedLocations before it is returned
        /// </summary>
        Func<List<TypedLocation>, Task<List<TypedLocation>>> TypedLocationOrderAlgorithm { get; }

        /// <summary>
        /// Give the MIME-Type to TarifRechnerapi
        /// </summary>
        string MimeType { get; set; }

        /// <summary>
        /// Path for the tarif api (Lemon) Trias 1.0 in addition to main path 
        /// </summary>
        [Obsolete("use WelverelTarifrechnerConfig")]
        string TarifRechnerPath { get; set; }

        /// <summary>
        /// Auth for the tarif api (Lemon) Trias 1.0  
        /// </summary>
        [Obsolete("use WelverelTarifrechnerConfig")]
        string TarifRechnerAuth { get; set; }

        /// <summary>
        /// Generic configuration for "FGH Tarifrechner API"
        /// </summary>
        WelverelTarifrechnerConfig WelverelTarifrechnerConfig { get; set; }
    }
    /// <summary>
    /// Implemented  by the TravelEnquiry
    /// </summary>
    public interface IAdapterConfiguration
    {
        /// <summary>
        /// Get the payload delivered by the TravelEnquiry
        /// </summary>
        ICustomizationData CustomData { get; }

    }
}
