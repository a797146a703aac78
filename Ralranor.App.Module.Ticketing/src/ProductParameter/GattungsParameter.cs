/*
 * Represents one Gattungs choice with an id, title, explanation and icon, and the title doubles as
 * the display text. Applying it to a product parameter copies the icon when the target supports
 * one and always marks the target filled.
 */
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.Ticketing.NewProductParameter;

namespace Ralranor.App.Module.Ticketing.ProductParameter
{
    public class GattungsParameter : ParameterValue
    {
        private string _title;
        public string Explanation { get; set; }
        public string Id { get; set; }

        public string GattungsIcon { get; set; }

        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                _title = value;
                // The display text is kept equal to the title on every assignment, including the
                // one in the constructor.
                SelectedItemAsString = value;
            }
        }

        public GattungsParameter(string gattungsId, string gattungsTitle) 
        {
            Id = gattungsId;
            Title = gattungsTitle;
        }

        
        public override void SetProductParameters(IProductParameter productParameter)
        {
            var productParameterWithIcon = productParameter as IProductParameterWithIcon;
            // Targets without IProductParameterWithIcon skip the icon, but IsEmpty is still set to
            // false for them.
            if (productParameterWithIcon != null) 
                productParameterWithIcon.Icon = GattungsIcon;

            productParameter.IsEmpty = false;
        }


        public override bool Equals(object obj)
        {
            var other = obj as GattungsParameter;
            return other != null && Equals(other);
        }

        protected bool Equals(GattungsParameter other)
        {
            return base.Equals(other) && Id == other.Id && Explanation == other.Explanation && Title == other.Title && GattungsIcon == other.GattungsIcon;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = base.GetHashCode();
                // Id is hashed without a null check, so it must be non-null here; the other
                // strings hash to 0 when null.
                hashCode = (hashCode*397) ^ Id.GetHashCode();
                hashCode = (hashCode*397) ^ (Explanation != null ? Explanation.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (Title != null ? Title.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (GattungsIcon != null ? GattungsIcon.GetHashCode() : 0);
                return hashCode;
            }
        }
    }
}
