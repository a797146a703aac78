/*
 * Holds a return date that must lie between a minimum and a maximum date. Moving either bound
 * drags the selection along when it falls outside, and once both bounds are set the SelectedDate
 * setter ignores values outside them. Setting the parameter marks it as filled.
 */
using System;
using Ralranor.App.Module.PurchaseConfiguration;

namespace Ralranor.App.Module.Ticketing.ProductParameter
{
    public class ReturnDateParameter : ParameterValue
    {
        public ReturnDateParameter(int maxCount, TimeUnitType timeUnit)
        {
            MaxCount = maxCount;
            TimeUnit = timeUnit;
        }

        /// <summary>
        /// Day and month get leading zeros, so single-digit values still show as two digits,
        /// followed by a four-digit year.
        /// </summary>
        private const string DateFormat = "dd.MM.yyyy";
        private int _maxCount;
        private DateTime _maxDate;
        private DateTime _minDate;
        private DateTime _selectedDate;

        /// <summary>
        /// MaxCount and TimeUnit are only stored and compared here; nothing in this class derives
        /// the bounds from them.
        /// </summary>
        public int MaxCount
        {
            get => _maxCount;
            set => _maxCount = value;
        }

        public DateTime MaxDate
        {
            get => _maxDate;
            // Lowering the maximum below the selection pulls the selection down; e.g. selection on
            // day 10, new maximum day 7 gives day 7.
            set
            {
                _maxDate = value;
                if (_maxDate < SelectedDate)
                {
                    SelectedDate = _maxDate;
                }
            }
        }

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

        public DateTime SelectedDate
        {
            get => _selectedDate;
            set
            {
                // Accepted when either bound is still DateTime.MinValue (unset), when the value
                // lies between the bounds, or when its calendar day is on or after MinDate's day
                // and not past MaxDate; e.g. MinDate at 10:00 and a value at 08:00 the same day
                // passes the third test. Rejected values are dropped without error.
                if (MinDate == DateTime.MinValue || MaxDate == DateTime.MinValue || (value >= MinDate && value <= MaxDate || value.Date >= MinDate.Date && value.Date <= MaxDate))
                {
                    _selectedDate = value;
                }
            }
        }

        public override string SelectedItemAsString => SelectedDate.ToString(DateFormat);

        public TimeUnitType TimeUnit { get; set; }

        public override void SetProductParameters(IProductParameter productParameter)
        {
            productParameter.IsEmpty = false;
        }

        #region EqualsAndHashCode

        public override bool Equals(object obj)
        {
            return obj is ReturnDateParameter parameterValue && Equals(parameterValue);
        }

        protected bool Equals(ReturnDateParameter other)
        {
            return base.Equals(other) && SelectedDate == other.SelectedDate && MaxCount == other.MaxCount && MinDate == other.MinDate && MaxDate == other.MaxDate && TimeUnit == other.TimeUnit;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = base.GetHashCode();
                hashCode = hashCode * 397 ^ SelectedDate.GetHashCode();
                hashCode = hashCode * 397 ^ MaxCount.GetHashCode();
                hashCode = hashCode * 397 ^ MinDate.GetHashCode();
                hashCode = hashCode * 397 ^ MaxDate.GetHashCode();
                hashCode = hashCode * 397 ^ (int)TimeUnit;
                return hashCode;
            }
        }

        #endregion EqualsAndHashCode
    }
}
