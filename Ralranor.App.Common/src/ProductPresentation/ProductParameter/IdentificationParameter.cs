/*
 * Holds an identification number for a product whose entitlement type is fixed at construction. A
 * null, empty or whitespace-only number counts as unset. In that case the text shows the localized
 * please-enter resource, the color is the attention color, and SetProductParameters marks the
 * product parameter empty. Setting IdentificationNumber raises a change for SelectedItemAsString,
 * so bound views re-read the text.
 */
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.UITest.Shared;

namespace Ralranor.App.Common.ProductPresentation.ProductParameter
{
	public class IdentificationParameter : ParameterValueApp
	{
		private readonly ICoreApp _coreApp;
		private string _identificationNumber;

		public PricedProductRefTypeOffEntitlementRequired Type { get; }

		public IdentificationParameter(ICoreApp coreApp, PricedProductRefTypeOffEntitlementRequired type)
		{
			_coreApp = coreApp;
			Type = type;

			GetCurrentSelectedItemStringColor = () => ParameterConfig.AttentionTextColor;

			TestAutomationId = UITestAutomation.Ticketing.IdentificationParameterTestAutomationId;
		}

		/// <summary>
		/// Appends the enum member name of Type; for a value with no named member GetName yields
		/// null, which interpolates as empty and leaves only the trailing underscore.
		/// </summary>
		public override string TestAutomationIdListSelection => $"{TestAutomationId}_{System.Enum.GetName(typeof(PricedProductRefTypeOffEntitlementRequired), Type)}";

		public string IdentificationNumber
		{
			get => _identificationNumber;
			set
			{
				_identificationNumber = value;

				// Whitespace-only input such as "  " keeps the attention color, matching the empty
				// check in SelectedItemAsString and SetProductParameters.
				GetCurrentSelectedItemStringColor = () => string.IsNullOrWhiteSpace(value) ? ParameterConfig.AttentionTextColor : ParameterConfig.DefaultTextColor;
				OnPropertyChanged(nameof(SelectedItemAsString));
			}
		}

		public override string SelectedItemAsString
		{
			get
			{
				// Reading the text hides the in-progress indicator as a side effect.
				ValueAssigningInProgressVisibility = VisibilityState.Gone;
				// When the number is blank and _coreApp is null, the result is null.
				return !string.IsNullOrWhiteSpace(IdentificationNumber) ? IdentificationNumber : _coreApp?.GetService<IResourcesCacheService>().GetResString(ParameterConfig.PleaseEnterString);
			}
		}

		public override void SetProductParameters(ProductParameterApp productParameter)
		{
			OnPropertyChanged(nameof(SelectedItemAsString));

			ValueAssigningInProgressVisibility = VisibilityState.Gone;

			productParameter.IsEmpty = string.IsNullOrWhiteSpace(IdentificationNumber);
		}

		public override bool Equals(object obj)
		{
			if (!(obj is IdentificationParameter other))
			{
				return false;
			}

			return Equals(other);
		}

		protected bool Equals(IdentificationParameter other)
		{
			return base.Equals(other) && IdentificationNumber == other.IdentificationNumber;
		}

		public override int GetHashCode()
		{
			unchecked
			{
				var hashCode = base.GetHashCode();
				hashCode = (hashCode * 397) ^ (IdentificationNumber != null ? IdentificationNumber.GetHashCode() : 0);

				return hashCode;
			}
		}
	}
}
