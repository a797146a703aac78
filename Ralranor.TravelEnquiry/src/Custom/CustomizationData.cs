using Ralranor.TravelEnquiry.Client;
using Ralranor.TravelEnquiry.Collections;
using Newtonsoft.Json;
using Ralranor.TravelEnquiry.Contracts;
using Ralranor.TravelEnquiry.Definitions;
using Ralranor.TravelEnquiry.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Ralranor.TravelEnquiry.Custom
{
	// Allows to hold a special processing configuration for a specific customer implementation
	// (an implementation which uses this Library).

	internal class CustomizationData: ICustomizationData
	{
		/// <summary>
		/// Defines an adapter configuration which will be used by the Adapter.
		/// Usually used, if many AdapterConfigurations are supported.
		/// </summary>
		public AdapterConfigurationEnum AdapterConfiguration { get; set; } 

		/// <summary>
		/// If in a location choice list (StartLocation, EndLocation, ViaLoction, Poi, Address)
		/// a locations contains one of these ifopt, then move the location up in the choice list.
		/// </summary>
		public List<string> PreferredIfopts { get; set; }

		/// <summary>
		/// Features, not supported by a customer interface
		/// </summary>
		public List<SupportedFeaturesEnum> UnsupportedFeatures { get; set; }

		/// <summary>
		/// Transforms connection data
		/// </summary>
		[JsonIgnore]
		public Func<PagingCollection<Connection>, PagingCollection<Connection>> ConnectionDataTransformation { get; set; }

		/// <summary>
		/// Transforms stationmon data
		/// </summary>
		[JsonIgnore]
		public Func<List<StationEvent>, List<StationEvent>> StationMonDataTransformation { get; set; }


		/// <summary>
		/// Defines an external Supported tariffs ID
		/// </summary>
		public List<string> SupportedTariffs { get; set; }

		/// <summary>
		/// Extra request parameters, each limited to the request types in its UseForRequests list.
		/// </summary>
		public List<IndividualRequestParameter> AdditionalParameters { get; set; }

		/// <summary>
		/// Defines a generic mimeType of requests. For mimeTypes for dedicated requestTypes see WelverelTarifrechnerConfig.
		/// </summary>
		public string MimeType { get; set; }

		/// <summary>
		/// Defines an external TariffRechner calculation path (absolute path)
		/// </summary>
		[Obsolete("use WelverelTarifrechnerConfig")]
		public string TarifRechnerPath { get; set; }

		/// <summary>
		/// Defines an external TariffRechner Authentication parameter.
		/// </summary>
		[Obsolete("use WelverelTarifrechnerConfig")]
		public string TarifRechnerAuth { get; set; }

		/// <summary>
		/// Preferred source for tariff calculator path and authentication over the obsolete
		/// properties above.
		/// </summary>
		public WelverelTarifrechnerConfig WelverelTarifrechnerConfig { get; set; }

		/// <summary>
		/// Produces the display name of a transport; excluded from JSON like the other delegates
		/// because delegates do not serialize.
		/// </summary>
		[JsonIgnore]
		public Func<Transport, Task<string>> TransportDisplayNameAlgorithm { get; set; }

		/// <summary>
		/// Defines an external algorithm for Behavior-Change. Determines the importance of a location for an enquiry.
		/// </summary>
		[JsonIgnore]
		public Func<List<TypedLocation>, Task<List<TypedLocation>>> TypedLocationOrderAlgorithm { get; set; }

		/// <summary>
		/// Example: Name "Bus" with Line "42" gives "Bus 42"; Line "Bus 42" gives "Bus 42"
		/// unchanged; an empty line gives "".
		/// </summary>
		private Func<Transport, Task<string>> DefaultTransportDisplayNameAlgorithm { get; set; } = transport =>
		{
			return Task.FromResult(string.IsNullOrWhiteSpace(transport.Line) ? "" : transport.Line.StartsWith(transport.Name ?? "") ? transport.Line : $"{transport.Name} {transport.Line}".Trim());
		};

		/// <summary>
		/// Sets every list and delegate so callers can use a fresh instance without null checks;
		/// StationMonDataTransformation, SupportedTariffs, AdditionalParameters and the tariff
		/// calculator settings stay null.
		/// </summary>
		public CustomizationData()
		{
			PreferredIfopts = new List<string>();
			AdapterConfiguration = AdapterConfigurationEnum.Default;
			UnsupportedFeatures = new List<SupportedFeaturesEnum>();
			// Default connection transformation returns the same collection instance unchanged.
			ConnectionDataTransformation = (PagingCollection<Connection> pagingCollection) => { return DoNotChangeData(pagingCollection); };
			TransportDisplayNameAlgorithm = transport => { return DefaultTransportDisplayNameAlgorithm(transport); };
			TypedLocationOrderAlgorithm = loc => { return Task.FromResult(LocationOrder.OrderedByTypeAndWeight(loc)); };
		}

		/// <summary>
		/// doesn't change data
		/// </summary>
		/// <param name="coll"></param>
		/// <returns></returns>
		private PagingCollection<Connection> DoNotChangeData(PagingCollection<Connection> coll)
		{
			return coll;
		}
	}
}
