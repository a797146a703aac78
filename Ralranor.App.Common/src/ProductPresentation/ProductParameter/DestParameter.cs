/*
 * Keeps a ticket's destination as either a Station or a TariffZone and keeps the shown label, its
 * colour and a linked product parameter in step with it. Each setter stores the value first, then
 * rebuilds the label, then writes emptiness to the product parameter. That parameter is known only
 * after a non-null SetProductParameters call. Before that call, changes only affect the display.
 * Equality and hashing build on the base values plus the station and the zone.
 */
using System.Collections.Generic;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Module.Ticketing.ProductParameter;
using Ralranor.App.Module.Ticketing.Stations;
using Ralranor.App.UITest.Shared;
using Ralranor.App.Core;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Core.Extensions;

namespace Ralranor.App.Common.ProductPresentation.ProductParameter
{
	/// <summary>
	/// Destination holds either a station or a tariff zone; setting either one refreshes the
	/// display text and the emptiness of the last product parameter passed in.
	/// </summary>
	public class DestParameter : ParameterValueApp, IStationParameter
	{
		/// <summary>
		/// Used only to look up the localized "please select" text. Without an app, that label
		/// becomes null.
		/// </summary>
		private readonly ICoreApp _coreApp;
		private ProductParameterApp _productParameter;

		private bool _zoneInsteadOfStation;

		/// <summary>
		/// A missing station list is replaced by an empty one, but ZoneList may stay null.
		/// </summary>
		public DestParameter(ICoreApp coreApp,
							 List<string> stationsByZoneIdListRef = null,
							 List<TariffZone> zoneList = null,
							 bool zoneInsteadOfStation = false)
		{
			_coreApp = coreApp;

			GetCurrentSelectedItemStringColor = () => ParameterConfig.DefaultTextColor;

			StationsByZoneIdListRef = stationsByZoneIdListRef ?? new List<string>();
			PossibleStationIfopts = new List<string>();

			ZoneList = zoneList;
			ZoneInsteadOfStation = zoneInsteadOfStation;
			// This runs the setter so the "please select" text and attention colour are shown from
			// the start; at this point no product parameter is known, so SetProductParameters just
			// returns.
			Station = null;

			TestAutomationId = UITestAutomation.Ticketing.DestParameterTestAutomationId;

			ValueAssigningInProgressVisibility = VisibilityState.Gone;
		}

		public override string TestAutomationIdListSelection
		{
			get
			{
				// Station is checked before TariffZone, so when both are set the id ends with the
				// station's id, as in "{TestAutomationId}_{stationId}".
				if (Station != null)
				{
					return $"{TestAutomationId}_{Station.Id()}";
				}

				if (TariffZone != null)
				{
					return $"{TestAutomationId}_{TariffZone.Ident}";
				}

				return TestAutomationId;
			}
		}

		public Station Station
		{
			get => Get<Station>();
			set
			{
				// The value is stored before the label is rebuilt, because SetStationTariffZone
				// reads it back through the getter. Setting a station does not clear a zone chosen
				// earlier, so both can be non-null at the same time.
				Set(value);

				SetStationTariffZone();
				SetProductParameters(_productParameter);
			}
		}

		public TariffZone TariffZone
		{
			get => Get<TariffZone>();
			set
			{
				Set(value);

				SetStationTariffZone();
				SetProductParameters(_productParameter);
			}
		}

		public List<string> StationsByZoneIdListRef { get; set; }
		public List<string> PossibleStationIfopts { get; set; }
		public List<TariffZone> ZoneList { get; set; }

		public bool ZoneInsteadOfStation
		{
			get => _zoneInsteadOfStation;
			set
			{
				_zoneInsteadOfStation = value;

				// The location button is shown only when choosing stations, not zones.
				AdditionalActionImage = value ? null : ParameterConfig.LocationImage;
			}
		}

		public override void SetProductParameters(ProductParameterApp productParameter)
		{
			if (productParameter == null)
			{
				return;
			}

			// Remembered so that later Station or TariffZone changes can update the same product
			// parameter.
			_productParameter = productParameter;

			// Either one being set makes the parameter count as filled.
			if (Station != null || TariffZone != null)
			{
				productParameter.IsEmpty = false;
			}
			else
			{
				productParameter.IsEmpty = true;
			}
		}

		private void SetStationTariffZone()
		{
			// The branches run in this order, so when both are set the station's name is shown and
			// the zone's name is not.
			if (Station == null && TariffZone == null)
			{
				SelectedItemAsString = _coreApp?.GetService<IResourcesCacheService>().GetResString(ParameterConfig.PleaseSelectString);
				GetCurrentSelectedItemStringColor = () => ParameterConfig.AttentionTextColor;
				ValueAssigningInProgressVisibility = VisibilityState.Gone;
			}
			else if (Station != null)
			{
				SelectedItemAsString = Station.Name;
				GetCurrentSelectedItemStringColor = () => ParameterConfig.DefaultTextColor;
				ValueAssigningInProgressVisibility = VisibilityState.Gone;
			}
			else if (TariffZone != null)
			{
				SelectedItemAsString = TariffZone.Name;
				GetCurrentSelectedItemStringColor = () => ParameterConfig.DefaultTextColor;
				ValueAssigningInProgressVisibility = VisibilityState.Gone;
			}
		}

		public override bool Equals(object obj)
		{
			if (!(obj is DestParameter other))
			{
				return false;
			}

			return Equals(other);
		}

		protected bool Equals(DestParameter other)
		{
			// Two nulls count as equal, and so do two non-null values that pass Equals; the
			// station and the zone are checked separately.
			return base.Equals(other) && (Station == null && other.Station == null || 
			                              Station != null && Station.Equals(other.Station)) && 
				                         (TariffZone == null && other.TariffZone == null || 
				                          TariffZone != null && TariffZone.Equals(other.TariffZone));
		}

		public override int GetHashCode()
		{
			unchecked
			{
				var hashCode = base.GetHashCode();
				// A null station or zone adds 0, which matches Equals treating two nulls as equal.
				hashCode = (hashCode * 397) ^ (Station != null ? Station.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ (TariffZone != null ? TariffZone.GetHashCode() : 0);

				return hashCode;
			}
		}
	}
}
