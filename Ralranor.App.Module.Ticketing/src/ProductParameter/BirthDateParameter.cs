/*
 * Holds an optional birth date for a product. While it is unset, the display text is "Please
 * enter" and the linked product parameter is marked empty. Once it is set, the date shows as
 * dd.MM.yyyy and the empty flag is cleared.
 */
using System;
using Ralranor.App.Module.Ticketing.NewProductParameter;

namespace Ralranor.App.Module.Ticketing.ProductParameter
{
    public class BirthDateParameter : ParameterValue
    {
        private const string DateFormat = "dd.MM.yyyy";
        
        private DateTime? _selectedDate;
        public DateTime? BirthDate
        {
            get { return _selectedDate; }
            set { _selectedDate = value; }
        }

        public override string SelectedItemAsString
        {
            get { return BirthDate == null ? "Please enter" : BirthDate.Value.ToString(DateFormat); }
        }

        public override void SetProductParameters(IProductParameter productParameter)
        {
            // The target is not remembered, so later BirthDate changes do not update IsEmpty until
            // this method is called again.
            productParameter.IsEmpty = BirthDate == null;
        }

        public override bool Equals(object obj)
        {
            var other = obj as BirthDateParameter;
            return other != null && Equals(other);
        }

        protected bool Equals(BirthDateParameter other)
        {
            return base.Equals(other) &&
                (BirthDate == null && other.BirthDate == null ||
                 BirthDate != null && this.BirthDate.Equals(other.BirthDate));
        }

        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = base.GetHashCode();
                // A nullable's hash is 0 when no date is set, which matches Equals treating two
                // null dates as equal.
                hashCode = (hashCode*397) ^ BirthDate.GetHashCode();
                return hashCode;
            }
        }
    }
}
