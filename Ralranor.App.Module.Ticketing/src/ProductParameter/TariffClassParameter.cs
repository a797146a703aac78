/*
 * Represents one selectable tariff class with a price and offers the price and a title-plus-price
 * line as display text. Selecting it copies its icon onto an icon-capable parameter and marks that
 * parameter as filled.
 */
namespace Ralranor.App.Module.Ticketing.ProductParameter
{
    public class TariffClassParameter : ParameterValue
    {
        public TariffClassParameter(string tariffClassId, string tariffClassTitle, decimal price)
        {
            Id = tariffClassId;
            Title = tariffClassTitle;
            Price = price;
        }

        public string Explanation { get; set; }
        public string Id { get; set; }

        public decimal Price { get; set; }
        /// <summary>
        /// Formats with the current culture's N pattern and a non-breaking space before the euro
        /// sign; e.g. 1234.5 in en-US gives "1,234.50 €".
        /// </summary>
        public string PriceString => $"{Price:N}\u00a0€";

        /// <summary>
        /// Title and formatted price joined by " - "; e.g. title "A" and price 2 in en-US gives "A
        /// - 2.00 €".
        /// </summary>
        public string TitleAndPriceString => $"{Title} - {PriceString}";

        public string TariffClassIcon { get; set; }

        private string _title;
        public string Title
        {
            get => _title;
            set
            {
                _title = value;
                // The title alone becomes the display text, so SelectedItemAsString shows no
                // price.
                SelectedItemAsString = value;
            }
        }

        public override void SetProductParameters(IProductParameter productParameter)
        {
            if (productParameter is IProductParameterWithIcon productParameterWithIcon)
            {
                // A null TariffClassIcon still replaces the parameter's icon.
                productParameterWithIcon.Icon = TariffClassIcon;
            }

            productParameter.IsEmpty = false;
        }

        #region EqualsAndHashCode

        public override bool Equals(object obj)
        {
            return obj is TariffClassParameter parameterValue && Equals(parameterValue);
        }

        /// <summary>
        /// Explanation is not compared, and the hash below omits it as well.
        /// </summary>
        protected bool Equals(TariffClassParameter other)
        {
            return base.Equals(other) && Id == other.Id && Price == other.Price && Title == other.Title && TariffClassIcon == other.TariffClassIcon;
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
                hashCode = hashCode * 397 ^ (TariffClassIcon?.GetHashCode() ?? 0);
                return hashCode;
            }
        }

        #endregion EqualsAndHashCode
    }
}
