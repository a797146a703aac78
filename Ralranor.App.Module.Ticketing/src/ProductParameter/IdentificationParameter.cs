/*
 * Holds an identification number entered for a product, together with a requirement type fixed at
 * construction. The number drives both the display text, which reads "Please enter" until the
 * number has content, and the linked product parameter's empty flag.
 */
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.Ticketing.NewProductParameter;

namespace Ralranor.App.Module.Ticketing.ProductParameter
{
    public class IdentificationParameter : ParameterValue
    {
        private string _identificationNumber;
        /// <summary>
        /// This property is get-only, so the requirement type cannot change after construction.
        /// </summary>
        public PricedProductRefTypeOffEntitlementRequired Type { get; }

        public IdentificationParameter(
            PricedProductRefTypeOffEntitlementRequired type)
        {
            Type = type;
        }

        public string IdentificationNumber
        {
            get
            {
                return _identificationNumber;
            }
            set
            {
                _identificationNumber = value;
            }
        }

        public override string SelectedItemAsString
        {
            get { return string.IsNullOrWhiteSpace(IdentificationNumber) ? "Please enter" : IdentificationNumber; }
        }


        public override void SetProductParameters(IProductParameter productParameter)
        {
             // Whitespace-only input counts as empty here, using the same test as the display
             // text.
             productParameter.IsEmpty = string.IsNullOrWhiteSpace(IdentificationNumber);
        }

        public override bool Equals(object obj)
        {
            var other = obj as IdentificationParameter;
            return other != null && Equals(other);
        }

        protected bool Equals(IdentificationParameter other)
        {
            // Beyond the base comparison, only the number is compared; Type takes no part here or
            // in the hash.
            return base.Equals(other) && IdentificationNumber == other.IdentificationNumber;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = base.GetHashCode();
                hashCode = (hashCode*397) ^ (IdentificationNumber != null ? IdentificationNumber.GetHashCode() : 0);
                return hashCode;
            }
        }
    }
}
