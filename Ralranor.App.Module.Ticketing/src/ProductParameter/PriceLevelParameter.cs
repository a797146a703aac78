/*
 * A selectable price level with an id, a title, an explanation and icons. Title feeds the shown
 * text that ParameterValue compares, so base equality follows the title. Selecting the value
 * copies its icon to the parameter when the parameter supports icons, and always marks the
 * parameter as filled.
 */
namespace Ralranor.App.Module.Ticketing.ProductParameter
{
    /// <summary>
    /// A price level choice; selecting it sets the parameter icon to PriceLevelIcon and marks the
    /// parameter filled.
    /// </summary>
    public class PriceLevelParameter : ParameterValue
    {
        public PriceLevelParameter(string priceLevelId, string priceLevelTitle)
        {
            Id = priceLevelId;
            Title = priceLevelTitle;
        }

        public string Explanation { get; set; }
        public string Id { get; set; }

        public string PriceLevelIcon { get; set; }

        public string InactivePriceLevelIcon { get; set; }

        private string _title;
        public string Title
        {
            get => _title;
            set
            {
                // Mirroring the title into SelectedItemAsString keeps the shown text and the base
                // Equals and GetHashCode in step with Title.
                _title = value;
                SelectedItemAsString = value;
            }
        }

        public override void SetProductParameters(IProductParameter productParameter)
        {
            // Only parameters that implement IProductParameterWithIcon get the icon; IsEmpty is
            // cleared for every parameter.
            if (productParameter is IProductParameterWithIcon productParameterWithIcon)
            {
                productParameterWithIcon.Icon = PriceLevelIcon;
            }

            productParameter.IsEmpty = false;
        }

        public override bool Equals(object obj)
        {
            // Only another PriceLevelParameter can compare equal here.
            return obj is PriceLevelParameter parameterValue && Equals(parameterValue);
        }

        protected bool Equals(PriceLevelParameter other)
        {
            return base.Equals(other) && Id == other.Id && Explanation == other.Explanation && Title == other.Title && PriceLevelIcon == other.PriceLevelIcon;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Combines the base hash with Id and Title only. Values that are equal also match
                // on these, so equal objects always get equal hashes.
                int hashCode = base.GetHashCode();
                hashCode = hashCode * 397 ^ (Id != null ? Id.GetHashCode() : 0);
                hashCode = hashCode * 397 ^ (Title != null ? Title.GetHashCode() : 0);
                return hashCode;
            }
        }
    }
}
