/*
 * A date parameter for the return leg that greys out its displayed value when MaxCount is 0 and
 * rejects dates outside MinDate and MaxDate once both bounds are set. An accepted date raises a
 * change notification for SelectedItemAsString, which formats the date with DateFormat. Equality
 * and hashing cover the date, the count, both bounds and the time unit on top of the base state.
 */
using System;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.Ticketing.ProductParameter;
using Ralranor.App.UITest.Shared;

namespace Ralranor.App.Common.ProductPresentation.ProductParameter
{
    public class ReturnDateParameter : DateParameter
    {
        public ReturnDateParameter(int maxCount, TimeUnitType timeUnit) : base(maxCount, timeUnit)
        {
            TestAutomationId = UITestAutomation.Ticketing.ReturnDateParameterTestAutomationId;
        }

        public override int MaxCount
        {
            get { return _maxCount; }
            // The color delegate captures the assigned value, so a count of 0 shows the inactive
            // text color and any other count shows the default color until MaxCount is set again.
            set
            {
                _maxCount = value;
                GetCurrentSelectedItemStringColor = () =>
                    value == 0 ? ParameterConfig.InactiveTextColor : ParameterConfig.DefaultTextColor;
            }
        }

        public override DateTime SelectedDate
        {
            get { return _selectedDate; }
            // A date is accepted when MinDate or MaxDate is still DateTime.MinValue, or when it
            // falls inside the range either exactly or by calendar day. For example, with MinDate
            // 10:00 and MaxDate 18:00 on the same day, 08:00 that day fails the exact check but
            // passes the day check. A rejected date is dropped without any notification.
            set
            {
                // This overridden setter restrains setting the date if it lies outside the allowed date range.
                if ((MinDate != DateTime.MinValue && MaxDate != DateTime.MinValue) == false ||
                    (value >= MinDate && value <= MaxDate || value.Date >= MinDate.Date && value.Date <= MaxDate))
                {
                    _selectedDate = value;
                    OnPropertyChanged(nameof(SelectedItemAsString));
                }
            }
        }

        public override string SelectedItemAsString
        {
            get { return SelectedDate.ToString(DateFormat); }
        }

        public override void SetProductParameters(ProductParameterApp productParameter)
        {
            // Only refreshes the displayed text and marks the passed parameter as filled; no date
            // is written into it.
            OnPropertyChanged(nameof(SelectedItemAsString));

            ValueAssigningInProgressVisibility = VisibilityState.Collapsed;
            productParameter.IsEmpty = false;
        }

        public override bool Equals(object obj)
        {
            return obj is ReturnDateParameter parameter && Equals(parameter);
        }

        protected bool Equals(ReturnDateParameter other)
        {
            return base.Equals(other) && SelectedDate == other.SelectedDate && MaxCount == other.MaxCount &&
                   MinDate == other.MinDate && MaxDate == other.MaxDate && TimeUnit == other.TimeUnit;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = base.GetHashCode();
                hashCode = (hashCode * 397) ^ SelectedDate.GetHashCode();
                hashCode = (hashCode * 397) ^ MaxCount;
                hashCode = (hashCode * 397) ^ MinDate.GetHashCode();
                hashCode = (hashCode * 397) ^ MaxDate.GetHashCode();
                hashCode = (hashCode * 397) ^ (int) TimeUnit;
                return hashCode;
            }
        }
    }
}
