/*
 * Builds a via-station option from an existing price level option. It keeps that option's id,
 * explanation, both icons and user selection, and passes the via station string as the second base
 * constructor argument. Equality and hashing cover Id, Explanation, Title and the active icon on
 * top of the base state.
 */
using Ralranor.App.UITest.Shared;

namespace Ralranor.App.Common.ProductPresentation.ProductParameter
{
    public class ViaParameter : PriceLevelParameter
    {
        /// <summary>
        /// A null source yields a null id and leaves the explanation, icons and selection at their
        /// base values.
        /// </summary>
        public ViaParameter(PriceLevelParameter priceLevelParameter, string viaStation) : base(
            priceLevelParameter?.Id, viaStation)
        {
            if (priceLevelParameter != null)
            {
                Explanation = priceLevelParameter.Explanation;
                PriceLevelIcon = priceLevelParameter.PriceLevelIcon;
                InactivePriceLevelIcon = priceLevelParameter.InactivePriceLevelIcon;
                UserSelection = priceLevelParameter.UserSelection;
            }

            TestAutomationId = UITestAutomation.Ticketing.ViaParameterTestAutomationId;
        }

        public override bool Equals(object obj)
        {
            return obj is ViaParameter parameter && Equals(parameter);
        }

        protected bool Equals(ViaParameter other)
        {
            return base.Equals(other) && Id == other.Id && Explanation == other.Explanation && Title == other.Title &&
                   PriceLevelIcon == other.PriceLevelIcon;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = base.GetHashCode();
                // Null members add 0, and unchecked lets the products wrap on overflow.
                hashCode = (hashCode * 397) ^ (Id?.GetHashCode() ?? 0);
                hashCode = (hashCode * 397) ^ (Explanation?.GetHashCode() ?? 0);
                hashCode = (hashCode * 397) ^ (Title?.GetHashCode() ?? 0);
                hashCode = (hashCode * 397) ^ (PriceLevelIcon?.GetHashCode() ?? 0);
                return hashCode;
            }
        }
    }
}
