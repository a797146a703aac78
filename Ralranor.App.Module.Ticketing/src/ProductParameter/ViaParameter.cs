/*
 * A price-level value tied to a via station: it takes the id, explanation, icons and
 * user-selection flag of an existing price level and pairs them with the via station text.
 */
namespace Ralranor.App.Module.Ticketing.ProductParameter
{
    public class ViaParameter : PriceLevelParameter
    {
        /// <summary>
        /// The price level's Id and the via station go to the base constructor; a null price level
        /// passes a null Id and leaves Explanation, icons and UserSelection at their defaults.
        /// </summary>
        public ViaParameter(PriceLevelParameter priceLevelParameter, string viaStation) : base(priceLevelParameter?.Id, viaStation)
        {
            if (priceLevelParameter != null)
            {
                Explanation = priceLevelParameter.Explanation;
                PriceLevelIcon = priceLevelParameter.PriceLevelIcon;
                InactivePriceLevelIcon = priceLevelParameter.InactivePriceLevelIcon;
                UserSelection = priceLevelParameter.UserSelection;
            }
        }

        #region EqualsAndHashCode

        public override bool Equals(object obj)
        {
            return obj is ViaParameter parameterValue && Equals(parameterValue);
        }

        protected bool Equals(ViaParameter other)
        {
            // InactivePriceLevelIcon and UserSelection are copied in by the constructor but
            // neither compared here nor hashed below.
            return base.Equals(other) && Id == other.Id && Explanation == other.Explanation && Title == other.Title && PriceLevelIcon == other.PriceLevelIcon;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = base.GetHashCode();
                // A null Id, Explanation, Title or PriceLevelIcon contributes zero here, for example after
                // construction with a null price level.
                hashCode = hashCode * 397 ^ (Id?.GetHashCode() ?? 0);
                hashCode = hashCode * 397 ^ (Explanation?.GetHashCode() ?? 0);
                hashCode = hashCode * 397 ^ (Title?.GetHashCode() ?? 0);
                hashCode = hashCode * 397 ^ (PriceLevelIcon?.GetHashCode() ?? 0);
                return hashCode;
            }
        }

        #endregion EqualsAndHashCode
    }
}
