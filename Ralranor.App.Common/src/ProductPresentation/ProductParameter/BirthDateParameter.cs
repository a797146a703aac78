/*
 * Holds an optional birth date for a product parameter and shows it as dd.MM.yyyy text, or as the
 * localized please-enter resource while it is unset. Setting BirthDate swaps the text color and
 * raises a change for SelectedItemAsString. SetProductParameters then marks the product parameter
 * empty exactly when no date is set.
 */
using System;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Core.Utilities;
using Ralranor.App.UITest.Shared;

namespace Ralranor.App.Common.ProductPresentation.ProductParameter
{
	public class BirthDateParameter : ParameterValueApp
	{
		private const string DateFormat = "dd.MM.yyyy";
		private readonly ICoreApp _coreApp;
		private DateTime? _selectedDate;

		public BirthDateParameter(ICoreApp coreApp)
		{
			_coreApp = coreApp;

			GetCurrentSelectedItemStringColor = () => ParameterConfig.AttentionTextColor;

			TestAutomationId = UITestAutomation.Ticketing.BirthDateParameterTestAutomationId;
		}

		/// <summary>
		/// With no date the bare id is used; otherwise the date is appended as yyyyMMdd, e.g. 5
		/// March 1990 gives the id followed by _19900305.
		/// </summary>
		public override string TestAutomationIdListSelection => BirthDate == null ? TestAutomationId : $"{TestAutomationId}_{BirthDate:yyyyMMdd}";

		public DateTime? BirthDate
		{
			get => _selectedDate;
			set
			{
				_selectedDate = value;

				// The lambda captures value, so the color follows the date assigned here:
				// attention color while it is null, default color once it is set.
				GetCurrentSelectedItemStringColor = () => value == null ? ParameterConfig.AttentionTextColor : ParameterConfig.DefaultTextColor;

				OnPropertyChanged(nameof(SelectedItemAsString));
			}
		}

		public override string SelectedItemAsString
		{
			get
			{
				// Reading the text also hides the in-progress indicator, so any binding that reads
				// this property clears it.
				ValueAssigningInProgressVisibility = VisibilityState.Gone;

				// If _coreApp is null and no date is set, the result is null.
				return BirthDate?.ToString(DateFormat) ?? 
				       _coreApp?.GetService<IResourcesCacheService>().GetResString(ParameterConfig.PleaseEnterString);
			}
		}

		public override void SetProductParameters(ProductParameterApp productParameter)
		{
			OnPropertyChanged(nameof(SelectedItemAsString));

			ValueAssigningInProgressVisibility = VisibilityState.Gone;

			productParameter.IsEmpty = BirthDate == null;
		}

		public override bool Equals(object obj)
		{
			if (!(obj is BirthDateParameter other))
			{
				return false;
			}

			return Equals(other);
		}

		protected bool Equals(BirthDateParameter other)
		{
			return base.Equals(other) && BirthDate == other.BirthDate;
		}

		public override int GetHashCode()
		{
			unchecked
			{
				var hashCode = base.GetHashCode();
				hashCode = (hashCode * 397) ^ BirthDate.GetHashCode();

				return hashCode;
			}
		}
	}
}
