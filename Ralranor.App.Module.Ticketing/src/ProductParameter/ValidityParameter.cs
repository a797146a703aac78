/*
 * Represents one selectable validity period with a price and offers formatted price strings for
 * display. Selecting it copies its icon onto an icon-capable parameter and marks that parameter as
 * filled.
 */
namespace Ralranor.App.Module.Ticketing.ProductParameter
{
    public class ValidityParameter : ParameterValue
    {
        public ValidityParameter(string validityId, string validityTitle, decimal price)
        {
            Id = validityId;
            Title = validityTitle;
            Price = price;
        }

        public string Explanation { get; set; }
        public string Id { get; set; }

        public decimal Price { get; set; }
        /// <summary>
        /// Current culture's N format plus a non-breaking space and the euro sign; e.g. 9.9 in
        /// en-US gives "9.90 €".
        /// </summary>
        public string PriceString => $"{Price:N}\u00a0€";

        /// <summary>
        /// E.g. title "A" with price 9.9 in en-US gives "A - 9.90 €".
        /// </summary>
        public string TitleAndPriceString => $"{Title} - {PriceString}";

        private string _title;
        public string Title
        {
            get => _title;
            set
            {
                _title = value;
                // Only the title, not the price, becomes the displayed text.
                SelectedItemAsString = value;
            }
        }

        public string ValidityIcon { get; set; }

        public override void SetProductParameters(IProductParameter productParameter)
        {
            if (productParameter is IProductParameterWithIcon productParameterWithIcon)
            {
                // A null ValidityIcon still replaces the parameter's icon; parameters without an
                // icon only get IsEmpty cleared.
                productParameterWithIcon.Icon = ValidityIcon;
            }

            productParameter.IsEmpty = false;
        }

        #region EqualsAndHashCode

        public override bool Equals(object obj)
        {
            return obj is ValidityParameter parameterValue && Equals(parameterValue);
        }

        protected bool Equals(ValidityParameter other)
        {
            // Explanation is not part of equality and is not hashed below either.
            return base.Equals(other) && Id == other.Id && Price == other.Price && Title == other.Title && ValidityIcon == other.ValidityIcon;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // A null Id or Title throws here.
                int hashCode = base.GetHashCode();
                hashCode = hashCode * 397 ^ Id.GetHashCode();
                hashCode = hashCode * 397 ^ Price.GetHashCode();
                hashCode = hashCode * 397 ^ Title.GetHashCode();
                hashCode = hashCode * 397 ^ (ValidityIcon?.GetHashCode() ?? 0);
                return hashCode;
            }
        }

        #endregion EqualsAndHashCode
    }
}
