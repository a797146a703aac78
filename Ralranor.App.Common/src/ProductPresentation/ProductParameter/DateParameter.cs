using System;
using Ralranor.App.Core;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.UITest.Shared;

namespace Ralranor.App.Common.ProductPresentation.ProductParameter
{
	/// <summary>
	/// The base class keeps MinDate and MaxDate and pulls SelectedDate back inside them whenever a
	/// bound is set.
	/// </summary>
	public abstract class DateParameter : ParameterValueApp
	{
		protected const string DateFormat = "dd.MM.yyyy";

		protected int _maxCount;

		protected DateTime _maxDate;
		protected DateTime _minDate;
		protected DateTime _selectedDate;
		public abstract int MaxCount { get; set; }
		public abstract DateTime SelectedDate { get; set; }

		public DateParameter(int maxCount, TimeUnitType timeUnit)
		{
			// The property is virtual, so the derived MaxCount setter runs here before the derived
			// constructor body has set its own fields.
			MaxCount = maxCount;
			TimeUnit = timeUnit;

			GetCurrentSelectedItemStringColor = () => ParameterConfig.DefaultTextColor;
		}

		public override string TestAutomationIdListSelection => $"{TestAutomationId}_{SelectedDate:yyyyMMddHHmmss}";

		public TimeUnitType TimeUnit { get; set; }

		/// <summary>
		/// Max Date of the current parameter. Set adjust the SelectedDate to the MaxDate if the MaxDate is smaller then the SelectedDate
		/// </summary>
		public DateTime MaxDate
		{
			get => _maxDate;
			set
			{
				_maxDate = value;
				
				if (_maxDate < SelectedDate)
				{
					// The clamp goes through the derived setter, which may reject the value and
					// leave SelectedDate above MaxDate.
					SelectedDate = _maxDate;
				}
			}
		}

		/// <summary>
		/// Min Date of the current parameter. Set adjust the SelectedDate to the MinDate if the MinDate is bigger then the SelectedDate
		/// </summary>
		public DateTime MinDate
		{
			get => _minDate;
			set
			{
				_minDate = value;

				if (_minDate > SelectedDate)
				{
					SelectedDate = _minDate;
				}
			}
		}

		public DateTime PrepareMaxDate(DateTime date)
		{
			switch (TimeUnit)
			{
				case TimeUnitType.Day:
					return date.AddDays(MaxCount);
				case TimeUnitType.Month:
					return date.AddMonths(MaxCount);
				case TimeUnitType.Week:
					// Weeks are counted as 7 days; e.g. MaxCount 2 adds 14 days.
					return date.AddDays(MaxCount * 7);
				case TimeUnitType.Hour:
					return date.AddHours(MaxCount);
				case TimeUnitType.Minute:
					return date.AddMinutes(MaxCount);
				default:
					// Any unit not listed, such as an undefined enum value, throws.
					throw new ArgumentOutOfRangeException();
			}
		}
	}
}
