/*
 * Builds the customization data for the HafasXml_Nasa configuration. Five coordinate and city
 * lookups are marked unsupported, and connection collections pass through unchanged. The class
 * also holds a tariff rewrite that works on each tariffication entry of each connection.
 */
using Ralranor.TravelEnquiry.Collections;
using Newtonsoft.Json;
using Ralranor.TravelEnquiry.Contracts;
using Ralranor.TravelEnquiry.Definitions;
using Ralranor.TravelEnquiry.Models;
using System.Collections.Generic;
using System.Linq;

namespace Ralranor.TravelEnquiry.Custom
{
	public class AbellioNasaHafasXmlAdapterConfig : IAdapterConfiguration
	{
		[JsonIgnore] public ICustomizationData CustomData { get; private set; }
		public AbellioNasaHafasXmlAdapterConfig()
		{
			CustomData = new CustomizationData()
			{
				AdapterConfiguration = AdapterConfigurationEnum.HafasXml_Nasa,
				UnsupportedFeatures = new List<SupportedFeaturesEnum>() { SupportedFeaturesEnum.CanFindAddressByCoord, SupportedFeaturesEnum.CanFindAnyByCoord, SupportedFeaturesEnum.CanFindCityByCoord, SupportedFeaturesEnum.CanFindPoiByCoord, SupportedFeaturesEnum.CanFindCityByName },
				ConnectionDataTransformation = pagingCollection => { return pagingCollection; }
			};
		}


		/// <summary>
		/// For each tariffication entry, clears Stations and fills the start, destination and via
		/// zone idents from the first, last and second tariff unit under namespace nSpace. An
		/// existing MatchResult key is never overwritten. If product "10181" starts and ends in
		/// zone "9990", the via unit is replaced first, so the via ident later reads "0".
		/// </summary>
		PagingCollection<Connection> RmvTarifDatenTransformation(PagingCollection<Connection> coll,  string nSpace)
		{
			foreach (var c in coll?.Collection)
			{
				foreach (var t in c.TarifficationData)
				{
					t.Stations = null;
						if ( ! t.MatchResult.ContainsKey("StartTariffZoneIdent"))
							t.MatchResult.Add("StartTariffZoneIdent", t.TariffUnits?.First().GetId(nSpace));

						if (!t.MatchResult.ContainsKey("DestinationTariffZoneIdent"))
							t.MatchResult.Add("DestinationTariffZoneIdent", t.TariffUnits?.Last().GetId(nSpace));

						// Überführende Zone bestimmen
						if (t.MatchResult.TryGetValue("KaProductNumber", out var productNr) && (productNr == "10181" && t.TariffUnits.First().GetId(nSpace) == "9990" && t.TariffUnits.Last().GetId(nSpace) == "9990"))
						{
							// The key is removed before it is added, so an existing ViaText is
							// replaced instead of being added a second time.
							t.MatchResult.Remove("ViaText");
							t.MatchResult.Add("ViaText", "direkt");

							// Keeps the units at index 0 and 2, so at least three tariff units
							// must be present.
							var units = new List<TypedLocation>
							{
								t.TariffUnits.ElementAt(0),
								new TypedLocation(TypedLocationTypeEnum.TariffContext)
								{
									Name = "direkt", Id = new Dictionary<string,string>() { { nSpace, "0" } }
								},
								t.TariffUnits.ElementAt(2)
							};

							t.TariffUnits = units;
						}

						// This runs after the rewrite above, so in the special case ElementAt(1)
						// is the synthetic "direkt" unit and the ident becomes "0".
						if (!t.MatchResult.ContainsKey("ViaTariffZoneIdent"))
							t.MatchResult.Add("ViaTariffZoneIdent", t.TariffUnits?.ElementAt(1).GetId(nSpace));
				}
			}
			return coll;
		}
	}
}
