/*
 * Models the start-of-validity choice for a product: a selected date kept between MinDate and
 * MaxDate, display text whose format follows RequestUnit, and a flag for a "now" start. Setting
 * MinDate or MaxDate pulls SelectedDate inside the new bound, while the SelectedDate setter
 * silently drops values outside the range. A MaxCount of 0 forces the "now" state and the text
 * Immediately. Equality and hashing cover all of the class's own stored properties.
 */
using System;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.Ticketing.NewProductParameter;
using System.Collections.Generic;
using PreSellingRules = Ralranor.App.Module.Ticketing.ProductParameter.PreSellingRules;

namespace Ralranor.App.Module.Ticketing.ProductParameter
{
    public class BeginParameter : ParameterValue
    {
        private const string DateFormat = "dd.MM.yyyy";
        private const string DateTimeFormat = "dd.MM.yyyy HH:mm";
        public const string MonthFormat = "MMMM yyyy";

        private int _maxCount;
        private DateTime _maxDate;
        private DateTime _minDate;
        private DateTime _selectedDate;

        public ValidityValueTypeMinimumRestValidityTimeUnit MinimumRestValidityUnit { get; set; }

        public int MinimumRestValidityCount { get; set; }

        public BeginParameter(int maxCount, TimeUnitType timeUnit, TimeUnitType requestUnit, bool requestStartsOnFirst)
        {
            MaxCount = maxCount;
            TimeUnit = timeUnit;
            RequestUnit = requestUnit;
            RequestStartsOnFirst = requestStartsOnFirst;
            PreSellingRules = new List<PreSellingRules>();

            MinimumRestValidityCount = -1;
        }

        public int MaxCount
        {
            get { return _maxCount; }
            set
            {
                _maxCount = value;
            }
        }

        public DateTime MaxDate
        {
            get { return _maxDate; }
            set
            {
                _maxDate = value;
                // Pulls a later selection down to the new maximum. It goes through the
                // SelectedDate setter, so DateTimeNowSelected is recomputed too.
                if (_maxDate < SelectedDate)
                    SelectedDate = _maxDate;
            }
        }

        public DateTime MinDate
        {
            get { return _minDate; }
            set
            {
                _minDate = value;
                // Pulls an earlier selection up to the new minimum. A fresh instance has
                // SelectedDate at DateTime.MinValue, so the first MinDate assignment moves the
                // selection to MinDate. While MaxDate is still unset, the setter's unset-bound
                // clause accepts that value.
                if (_minDate > SelectedDate)
                    SelectedDate = _minDate;
            }
        }

        public bool RequestStartsOnFirst { get; set; }
        public TimeUnitType RequestUnit { get; set; }
        public List<PreSellingRules> PreSellingRules { get; set; }
        public bool DateTimeNowSelected { get; set; }

        public DateTime SelectedDate
        {
            get { return _selectedDate; }
            set
            {
                // Because && binds tighter than ||, a value is accepted in three cases: either
                // bound is still DateTime.MinValue; the unit is Day or Minute and the value lies
                // within the exact range; or, for any unit, its calendar date lies within the
                // bounds' dates. For example, with MinDate at 10:00, a value of 08:00 on the same
                // day fails the exact check but passes the date check, so it is stored. A rejected
                // value leaves the old selection in place and raises no error.
                if (MinDate == DateTime.MinValue || MaxDate == DateTime.MinValue ||
                    (RequestUnit == TimeUnitType.Day || RequestUnit == TimeUnitType.Minute) &&
                    value >= MinDate && value <= MaxDate
                    || value.Date >= MinDate.Date && value.Date <= MaxDate.Date)
                {
                    _selectedDate = value;
                    // With MaxCount 0 the selection always counts as "now"; otherwise only a date
                    // strictly before MinDate does.
                    if (MaxCount == 0)
                        DateTimeNowSelected = true;
                    else
                        DateTimeNowSelected = SelectedDate < MinDate;
                }
            }
        }

        public TimeUnitType TimeUnit { get; set; }

        public override string SelectedItemAsString
        {
            get
            {
                // Day and Minute requests show date and time, Month shows the month name and year,
                // and any other unit shows only the date. Month names follow the current culture.
                var format = DateFormat;
                if (RequestUnit == TimeUnitType.Day || RequestUnit == TimeUnitType.Minute)
                    format = DateTimeFormat;
                else if (RequestUnit == TimeUnitType.Month)
                    format = MonthFormat;

                return MaxCount == 0 ? "Immediately" : SelectedDate.ToString(format);
            }
        }

        public override void SetProductParameters(IProductParameter productParameter)
        {
             
            // This recomputes the "now" flag with <= rather than the setter's <, so a selection
            // equal to MinDate counts as "now" here.
            if (MaxCount == 0)
                DateTimeNowSelected = true;
            else
                DateTimeNowSelected = SelectedDate <= MinDate;

            // The begin parameter is always reported as filled, whatever its selection.
            productParameter.IsEmpty = false;
        }

        public override bool Equals(object obj)
        {
            var other = obj as BeginParameter;
            return other != null && Equals(other);
        }

        protected bool Equals(BeginParameter other)
        {
            // PreSellingRules is compared through object.Equals, which compares List<T> instances
            // by reference. Two separate lists holding equal rules therefore make the instances
            // unequal.
            return base.Equals(other) && SelectedDate == other.SelectedDate && MaxCount == other.MaxCount &&
                   MinDate == other.MinDate &&
                   MaxDate == other.MaxDate && RequestStartsOnFirst == other.RequestStartsOnFirst &&
                   RequestUnit == other.RequestUnit && Equals(PreSellingRules, other.PreSellingRules) &&
                   DateTimeNowSelected == other.DateTimeNowSelected && TimeUnit == other.TimeUnit &&
                   MinimumRestValidityUnit == other.MinimumRestValidityUnit &&
                   MinimumRestValidityCount == other.MinimumRestValidityCount;
        }

        public override int GetHashCode()
        {
            // Each field is folded in by multiplying by 397 and XOR-ing, and unchecked lets the
            // multiplication wrap on overflow. The fields match those Equals compares, and the
            // list's hash is reference-based like its equality. The hash changes whenever any of
            // these settable properties changes.
            unchecked
            {
                var hashCode = base.GetHashCode();
                hashCode = (hashCode*397) ^ SelectedDate.GetHashCode();
                hashCode = (hashCode*397) ^ MaxCount.GetHashCode();
                hashCode = (hashCode*397) ^ MinDate.GetHashCode();
                hashCode = (hashCode*397) ^ MaxDate.GetHashCode();
                hashCode = (hashCode*397) ^ RequestStartsOnFirst.GetHashCode();
                hashCode = (hashCode*397) ^ (int) RequestUnit;
                hashCode = (hashCode*397) ^ (PreSellingRules != null ? PreSellingRules.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ DateTimeNowSelected.GetHashCode();
                hashCode = (hashCode*397) ^ (int) TimeUnit;
                hashCode = (hashCode*397) ^ (int) MinimumRestValidityUnit;
                hashCode = (hashCode*397) ^ (int) MinimumRestValidityCount;
                return hashCode;
            }
        }
    }
}
