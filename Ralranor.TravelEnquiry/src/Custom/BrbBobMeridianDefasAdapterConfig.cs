/*
 * Builds the customization data for the Defas_BrbBobMeridian configuration. Location requests get
 * an extra "odvSortingMacro" parameter. Location choice lists are ordered by type and weight, with
 * a fixed list of preferred stop IFOPTs moved up. Transport display names are built from name and
 * line, then stripped of listed operator and product words. Connections are handed to the shared
 * SEV identification helper.
 */
using Ralranor.TravelEnquiry.Collections;
using Newtonsoft.Json;
using Ralranor.TravelEnquiry.Contracts;
using Ralranor.TravelEnquiry.Definitions;
using Ralranor.TravelEnquiry.Models;
using Ralranor.TravelEnquiry.Utilities;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Ralranor.TravelEnquiry.Custom
{
	public class BrbBobMeridianDefasAdapterConfig : IAdapterConfiguration
	{
		[JsonIgnore] public ICustomizationData CustomData { get; private set; }

		List<TypedLocationTypeEnum> brbOrder = new List<TypedLocationTypeEnum>()
		{
			TypedLocationTypeEnum.Stop,
			TypedLocationTypeEnum.StopPlace,
			TypedLocationTypeEnum.Address,
			TypedLocationTypeEnum.POI,
			TypedLocationTypeEnum.UnknownOrAll
		};

		/// <summary>
		/// One static list feeds both PreferredIfopts and the ordering lambda, so editing it
		/// changes both.
		/// </summary>
		private static readonly List<string> _preferredIfopts = new List<string>()
		{
			"de:09771:2300", "de:09761:100", "de:09187:41666", "de:09173:4505", "de:09189:40781", "de:09187:43635", "de:09777:1000", "de:09176:8125", "de:09777:1400", "de:09182:43193", "de:09161:9000", "de:09762:950", "de:09181:511", "de:09777:1100", "de:09182:43310", "de:09162:100", "de:09162:5", "de:09162:10", "de:09187:41818", "de:09163:9", "at:45:50002", "de:09182:43425", "de:09182:43374", "de:09190:41513", "de:09185:7800", "de:09182:43401", "de:09189:41179", "de:09189:41234", "de:09190:41571", "de:09761:111", "de:09761:200", "de:09182:43151", "de:09777:1289", "de:09772:7100", "de:09771:2100", "de:09181:500", "de:09172:42293", "de:09771:2000", "de:09181:502", "de:09182:43227", "de:09181:503", "at:47:2184", "de:09173:4530", "de:09162:8", "de:09162:1130", "de:09162:1150", "de:09162:1310", "de:09162:1300", "de:09162:1320", "de:09190:41422", "de:09181:506", "de:09772:7200", "de:09172:42454", "de:09181:507", "de:09182:90189", "de:09175:4202", "de:09761:400", "de:09187:40851", "de:09187:90019", "de:09187:90185", "de:09187:41227", "de:09185:90261", "de:09184:2340", "de:09777:9003", "de:09176:9004", "de:09187:90183", "de:09182:43170", "de:09182:43389", "de:09187:90184", "de:09182:90239", "de:09772:7500", "de:09175:4050", "de:09187:79026", "de:09182:43217", "de:09187:90021", "de:09187:90002", "de:09187:90049", "de:09190:90208", "de:09161:9009", "de:09761:700", "de:09187:43675", "de:09771:1000", "de:09772:7580", "de:09187:41772", "de:09182:43677", "de:09772:7570", "de:09181:510", "de:09777:9011", "de:09777:9012", "de:09777:9015", "de:09771:1100", "de:09182:90250", "de:09187:43669", "de:09173:4520", "de:09771:2200", "de:09772:7540", "de:09182:90188", "de:09187:42002", "de:09190:59014", "de:09190:90207", "de:09190:90209", "de:09771:2400", "de:09190:45004", "de:09187:41850", "de:09176:9021", "de:09173:4500", "de:09181:505", "de:09163:99006", "de:09771:1300", "de:09777:1329", "de:09181:1423", "de:09181:504", "de:09182:90187", "de:09176:9026", "de:09777:1343", "de:09187:90020", "de:09176:9001", "de:09761:600", "de:09761:120", "de:09182:42812", "de:09181:501", "de:09176:9005", "de:09176:9008", "de:09173:4510", "de:09182:90251", "de:09771:1200", "de:09771:1120", "de:09182:43342", "at:45:51024", "at:45:51023", "at:45:50034", "at:45:56702:1", "de:09176:7823", "de:09181:508"
		};

		public BrbBobMeridianDefasAdapterConfig()
		{
			// UseForRequests limits the "odvSortingMacro=brb" parameter to location requests only.
			var requestParameter = new IndividualRequestParameter()
			{
				ParameterName = "odvSortingMacro",
				ParameterValue = "brb",
				UseForRequests = new List<RequestTypeEnum>() { RequestTypeEnum.LocationRequest }
			};

			// The display name and transformation lambdas call instance members, so they use this
			// configuration's own algorithm and helper.
			CustomData = new CustomizationData()
			{
				AdapterConfiguration = AdapterConfigurationEnum.Defas_BrbBobMeridian,
				PreferredIfopts = _preferredIfopts,
				UnsupportedFeatures = new List<SupportedFeaturesEnum>() { SupportedFeaturesEnum.SupportsPoiIdForConnection, SupportedFeaturesEnum.SupportsAddressIdForConnection, SupportedFeaturesEnum.NextResultsByReference, SupportedFeaturesEnum.PreviousResultsByReference, SupportedFeaturesEnum.CanFindAnyByCoord, SupportedFeaturesEnum.CanFindCityByCoord, SupportedFeaturesEnum.CanFindCityByName },
				AdditionalParameters = new List<IndividualRequestParameter>() { requestParameter },
				TransportDisplayNameAlgorithm = transport => { return DefasTransportDisplayNameAlgorithm(transport); },
				ConnectionDataTransformation = (PagingCollection<Connection> pagingCollection) => { return BrbTarifDatenTransformation(pagingCollection); },
				TypedLocationOrderAlgorithm = loc => { return Task.FromResult(LocationOrder.OrderedByTypeAndWeightWithPreferredIfopts(loc, _preferredIfopts)); }
			};
		}

		/// <summary>
		/// Example: Name "Meridian", Line "RE 5". The line does not start with the name, so the
		/// text is "Meridian RE 5". Removing "Meridian" leaves " RE 5", and Trim gives "RE 5". A
		/// blank Line yields "". A null Name counts as "", and every line starts with "", so the
		/// line is returned as is.
		/// </summary>
		private Func<Transport, Task<string>> DefasTransportDisplayNameAlgorithm { get; set; } = transport =>
		{
			string ret = string.IsNullOrWhiteSpace(transport.Line) ? string.Empty : transport.Line.StartsWith(transport.Name ?? "") ? transport.Line :  $"{transport.Name} {transport.Line}";
			// Replacements run in list order on the accumulated string, so each one sees the
			// output of the earlier ones.
			foreach (var (from, to) in _replaceNames)
			{
				ret = ret.Replace(from, to);
			}

			return Task.FromResult(ret.Trim());
		};

		/// <summary>
		/// These are plain case-sensitive substring replacements, so a listed word is removed even
		/// inside longer words. "InterCityExpress" must stay before "InterCity", or it would become
		/// "Express". "ICE ICE" collapses a doubled prefix into a single "ICE".
		/// </summary>
		private static readonly List<(string, string)>_replaceNames=new List<(string,string)>()
		{
            (from: "Meridian", to: string.Empty),
            (from: "Bayerische Oberlandbahn GmbH", to: string.Empty),
            (from: "Regional-Express", to: string.Empty),
            (from: "InterCityExpress", to: string.Empty),
            (from: "InterCity", to: string.Empty),
            (from: "Bayerische Regiobahn", to: string.Empty),
            (from: "Regionalbahn", to: string.Empty),
            (from: "Lufthansa Express Bus", to: string.Empty),
            (from: "ICE ICE", to: "ICE"),
            (from: "R-Bahn", to: string.Empty),
            (from: "BRB", to: string.Empty),
            (from: "U-Bahn", to: string.Empty),
            (from: "Dachstein", to: string.Empty),
            (from: "Blauer Enzian", to: string.Empty),
            (from: "Königstein", to: string.Empty),
            (from: "Königssee", to: string.Empty),
            (from: "Zug", to: string.Empty),
        };

        /// <summary>
        /// Delegates to PagingCollectionHelper.IdentifySev with only the third argument set, a
        /// one-entry list holding "SEV". The other arguments are null.
        /// </summary>
        private PagingCollection<Connection> BrbTarifDatenTransformation(PagingCollection<Connection> coll)
		{
			return PagingCollectionHelper.IdentifySev(coll, null, new List<string>() { "SEV" }, null, null);
		}
	}
}
