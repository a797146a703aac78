using System;
using System.Collections.Generic;
using System.Linq;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.Ticketing.ProductParameter;
using Ralranor.App.Module.Ticketing.ProductService;
using Ralranor.App.UITest.Shared;
using Ralranor.Api.Core.Contracts;

namespace Ralranor.App.Common.ProductPresentation.ProductParameter
{
	/// <summary>
	/// Start-date parameter: advance-sale window (MinDate to MaxDate), request unit, and blocked
	/// periods from PreSellingRules decide which start dates can be selected.
	/// </summary>
	public class BeginParameter : DateParameter
	{
		private readonly ICoreApp _coreApp;

		public BeginParameter(ICoreApp coreApp, int maxCount, TimeUnitType timeUnit, TimeUnitType requestUnit, bool requestStartsOnFirst) :
                              base(maxCount, timeUnit)
		{
			_coreApp = coreApp;

			TestAutomationId = UITestAutomation.Ticketing.BeginParameterTestAutomationId;

			RequestUnit = requestUnit;
			RequestStartsOnFirst = requestStartsOnFirst;

			PreSellingRules = new List<Module.Ticketing.ProductParameter.PreSellingRules>();

			// -1 keeps every day selectable in the date picker until UpdateWithValidity supplies a
			// real minimum rest validity.
			MinimumRestValidityCount = -1; // initialize with -1 to show all days in Datepicker
		}

		public override int MaxCount
		{
			get => _maxCount;
			set
			{
				if (ParameterConfig.IgnorePrePurchaseRules)
				{
					// With pre-purchase rules ignored, any incoming value is replaced by 100, so
					// the advance window never depends on the product's MaxCount.
					_maxCount = 100; // disable pre purchase rules for day worker module
				}
				else
				{
					_maxCount = value;
				}

				// The colour follows the incoming value, not the stored one: a 0 shows the
				// inactive colour even when 100 was stored.
				GetCurrentSelectedItemStringColor = () => value == 0 ? ParameterConfig.InactiveTextColor : ParameterConfig.DefaultTextColor;
			}
		}

		private const string DateTimeFormat = "dd.MM.yyyy HH:mm";

		public const string MonthFormat = "MMMM yyyy";

		public bool RequestStartsOnFirst { get; set; }

		public TimeUnitType RequestUnit { get; set; }

		public List<Module.Ticketing.ProductParameter.PreSellingRules> PreSellingRules { get; set; }

		public bool DateTimeNowSelected { get; set; }

		/// <summary>
		/// Set the SelectedDate only if the value is reachable by the MaxCount. Case of price / validity filter.
		/// For the request time unit between now and one year. For the request time unit "Day", "Week" and "Month" the time component is ignored.
		/// For time units "Minute" and "Hour" the time component is respected and represented in the date picker. 
		/// </summary>
		public override DateTime SelectedDate
		{
			get => _selectedDate;
			set
			{
				// While either bound is still unset, any value is accepted, because the base
				// constructor and early setup assign dates before the bounds exist.
				if (MinDate == DateTime.MinValue ||
				    MaxDate == DateTime.MinValue)
				{
					_selectedDate = value;
				}
				else if ((RequestUnit == TimeUnitType.Hour ||
				     RequestUnit == TimeUnitType.Minute) && 
				    value >= MinDate &&
				    value <= MaxDate)
				{
					// Request unit "Minute" or "Hour": time component is respected and represented in the date picker
					_selectedDate = value;
				}
				else if ((value.Date >= MinDate.Date &&
				          value.Date <= MaxDate) || 
				         ParameterConfig.IgnorePrePurchaseRules)
				{
					// Request unit "Day", "Week" or "Month": time component is ignored
					_selectedDate = value;
				}
				else
				{
					// Out-of-range values are dropped silently: the old date stays and no change
					// notification is raised.
					return;
				}

				if (MaxCount == 0)
				{
					DateTimeNowSelected = true;
				}
				else
				{
					// A selection before MinDate counts as "now"; SetProductParameters uses <=
					// here, so the two can disagree when the date equals MinDate.
					DateTimeNowSelected = SelectedDate < MinDate;
				}

				OnPropertyChanged(nameof(SelectedItemAsString));
			}
		}

		public ValidityValueTypeMinimumRestValidityTimeUnit MinimumRestValidityUnit { get; set; }

		public int MinimumRestValidityCount { get; set; }

		public override string SelectedItemAsString
		{
			get
			{
				string timeFormatter;

				if (RequestUnit == TimeUnitType.Hour ||
				    RequestUnit == TimeUnitType.Minute)
				{
					/*
					 * In case of the unit is hour or minute it means
					 * that time component is respected and represented
					 * in the date picker
					 */
					timeFormatter = DateTimeFormat;
				}
				else
				{
					timeFormatter = RequestUnit == TimeUnitType.Month ? MonthFormat : DateFormat;
				}

				// MaxCount 0 means no advance purchase, so the text shows the localized
				// "immediately" string instead of a date; with no core app it is null.
				return MaxCount != 0
					? SelectedDate.ToString(timeFormatter)
					: _coreApp?.GetService<IResourcesCacheService>().GetResString(ParameterConfig.ImmediatelyString);
			}
		}

		public override void SetProductParameters(ProductParameterApp productParameter)
		{
			// Recomputes the "now" flag just before the parameters are handed on, so it matches
			// the current bounds even if they changed after selection.
			if (MaxCount == 0)
			{
				DateTimeNowSelected = true;
			}
			else
			{
				DateTimeNowSelected = SelectedDate <= MinDate;
			}

			OnPropertyChanged(nameof(SelectedItemAsString));

			ValueAssigningInProgressVisibility = VisibilityState.Gone;

			productParameter.IsEmpty = false;
		}

		/// <summary>
		/// Test whether a certain date can be purchased/booked given the given length-parameters and constraints
		/// </summary>
		/// <param name="date">Date to check</param>
		/// <returns></returns>
		public bool PurchaseAllowed(DateTime date)
		{
			// Dates on or before MinDate also pass, so a start "now" is still checked against the
			// rules; only dates after MaxDate fall through.
			if (date <= MinDate || date > MinDate && date <= MaxDate)
			{
				// With no rules every date in range is allowed; otherwise the result depends on
				// the rules.
				var allowed = PreSellingRules.Count == 0;

				foreach (var rule in PreSellingRules)
				{
					// A rule with no weekdays applies every day; a blocked window ends the loop as
					// not allowed, while a later passing rule can overwrite an earlier false.
					if (rule.NotAllowedWeekDays.Count == 0 || rule.NotAllowedWeekDays.Contains(date.DayOfWeek))
					{
						var notAllowedFrom = rule.NotAllowedFrom;
						var notAllowedTo = rule.NotAllowedTo;

						if (RequestUnit == TimeUnitType.Hour)
						{
							// For hourly requests the date is moved to the rule's ValidBegin time
							// of day, and the changed value is used by the rules that follow.
							date = new DateTime(date.Year, date.Month, date.Day, rule.ValidBegin.Hour, rule.ValidBegin.Minute, rule.ValidBegin.Second);
						}

						// A from/to with only a time part (date at MinValue) means a daily window;
						// it is placed on the checked day, e.g. 22:00 becomes 22:00 on that date.
						if (rule.NotAllowedFrom.Date == DateTime.MinValue.Date)
						{
							notAllowedFrom = new DateTime(date.Year, date.Month, date.Day, rule.NotAllowedFrom.Hour, rule.NotAllowedFrom.Minute, rule.NotAllowedFrom.Second);
						}

						if (rule.NotAllowedTo.Date == DateTime.MinValue.Date)
						{
							notAllowedTo = new DateTime(date.Year, date.Month, date.Day, rule.NotAllowedTo.Hour, rule.NotAllowedTo.Minute, rule.NotAllowedTo.Second);
						}

						if (date < notAllowedFrom || date > notAllowedTo)
						{
							allowed = true;
						}
						else
						{
							allowed = false;
							break;
						}
					}
					else if (!rule.NotAllowedWeekDays.Contains(date.DayOfWeek))
					{
						allowed = true;
					}
				}

				return allowed;
			}

			if (ParameterConfig.IgnorePrePurchaseRules)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Used when the start date parameter is updated.
		/// Updates all the validity and purchase not allowed values.
		/// </summary>
		/// <param name="validity">Selected validity</param>
		/// <param name="timeService">TimeService to update Min/MaxDate</param>
		public void UpdateWithValidity(ValidityValueType validity, ITimeService timeService)
		{
			MaxCount = validity.PurchaseInAdvance.MaxCount;
			TimeUnit = validity.PurchaseInAdvance.TimeUnit;
			RequestUnit = validity.PurchaseInAdvance.RequestUnit;
			RequestStartsOnFirst = validity.PurchaseInAdvance.RequestStartsOnFirst;

			if (validity.MinimumRestValidity != null)
			{
				MinimumRestValidityUnit = validity.MinimumRestValidity.TimeUnit;
				MinimumRestValidityCount = validity.MinimumRestValidity.MaxCount;
				// For monthly tickets starting on the 1st: if now plus the rest-validity days
				// reaches the next month, e.g. 25 Jan + 10 days = 4 Feb, the earliest start moves
				// to 1 Feb.
				if (RequestStartsOnFirst && RequestUnit == TimeUnitType.Month)
				{
					var serverTime = timeService.CurrentServerTime;
					var endDate = serverTime.AddDays(MinimumRestValidityCount);
					if (serverTime.Month != endDate.Month)
					{
						var firstOfTheMonth = new DateTime(endDate.Year, endDate.Month, 1);
						MinDate = firstOfTheMonth;
						SelectedDate = firstOfTheMonth;
					}
				}
			}

			// Rules are replaced, not merged, each time a validity is applied.
			PreSellingRules.Clear();

			if (validity.PurchaseNotAllowed != null)
			{
				foreach (var rule in validity.PurchaseNotAllowed)
				{
					PreSellingRules.Add(ProductPresentationConverter.ConvertPurchaseNotAllowed(rule));
				}
			}
		}

		public override bool Equals(object obj)
		{
			if (!(obj is BeginParameter other))
			{
				return false;
			}

			return Equals(other);
		}

		protected bool Equals(BeginParameter other)
		{
			return base.Equals(other) &&
				   SelectedDate == other.SelectedDate &&
				   MaxCount == other.MaxCount &&
				   MinDate == other.MinDate &&
				   MaxDate == other.MaxDate &&
				   RequestStartsOnFirst == other.RequestStartsOnFirst &&
				   RequestUnit == other.RequestUnit &&
				   DateTimeNowSelected == other.DateTimeNowSelected &&
				   TimeUnit == other.TimeUnit &&
				   MinimumRestValidityUnit == other.MinimumRestValidityUnit &&
				   MinimumRestValidityCount == other.MinimumRestValidityCount &&
				   Equals(PreSellingRules, other.PreSellingRules);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				var hashCode = base.GetHashCode();
				hashCode = (hashCode * 397) ^ SelectedDate.GetHashCode();
				hashCode = (hashCode * 397) ^ MaxCount.GetHashCode();
				hashCode = (hashCode * 397) ^ MinDate.GetHashCode();
				hashCode = (hashCode * 397) ^ MaxDate.GetHashCode();
				hashCode = (hashCode * 397) ^ RequestStartsOnFirst.GetHashCode();
				hashCode = (hashCode * 397) ^ (int) RequestUnit;
				hashCode = (hashCode * 397) ^ (PreSellingRules != null ? PreSellingRules.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ DateTimeNowSelected.GetHashCode();
				hashCode = (hashCode * 397) ^ (int) TimeUnit;
				hashCode = (hashCode * 397) ^ (int) MinimumRestValidityUnit;
				hashCode = (hashCode * 397) ^ MinimumRestValidityCount;

				return hashCode;
			}
		}
	}
}
