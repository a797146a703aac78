/*
 * Represents one selectable reduction with id, title, explanation and icon. When chosen, it pushes
 * its icon onto an icon-capable parameter and marks that parameter as filled; equality and hashing
 * cover every field it declares.
 */
namespace Ralranor.App.Module.Ticketing.ProductParameter
{
    public class ReductionParameter : ParameterValue
    {
        // Id for selected Reduction (reductionID)
        public ReductionParameter(string gattungsId, string gattungsTitle)
        {
            Id = gattungsId;
            Title = gattungsTitle;
        }

        public string Explanation { get; set; }
        public string Id { get; set; }

        public string ReductionIcon { get; set; }

        private string _title;
        public string Title
        {
            get => _title;
            // Setting the title also sets the displayed text, so the constructor's title becomes
            // SelectedItemAsString.
            set
            {
                _title = value;
                SelectedItemAsString = value;
            }
        }

        /// <summary>
        /// ReductionIcon is copied even when null, replacing the parameter's previous icon;
        /// parameters without an icon only get IsEmpty cleared.
        /// </summary>
        public override void SetProductParameters(IProductParameter productParameter)
        {
            if (productParameter is IProductParameterWithIcon productParameterWithIcon)
            {
                productParameterWithIcon.Icon = ReductionIcon;
            }

            productParameter.IsEmpty = false;
        }

        #region EqualsAndHashCode

        public override bool Equals(object obj)
        {
            return obj is ReductionParameter parameterValue && Equals(parameterValue);
        }

        /// <summary>
        /// Base equality must hold too; then all four declared strings must match, with two nulls
        /// counting as equal.
        /// </summary>
        protected bool Equals(ReductionParameter other)
        {
            return base.Equals(other) && Id == other.Id && Explanation == other.Explanation && Title == other.Title && ReductionIcon == other.ReductionIcon;
        }

        public override int GetHashCode()
        {
            // Unchecked, so the multiply-by-397-and-xor steps wrap on overflow instead of
            // throwing.
            unchecked
            {
                // Every field is hashed, and a null Explanation, Title or ReductionIcon
                // counts as 0.
                int hashCode = base.GetHashCode();
                hashCode = hashCode * 397 ^ (Id?.GetHashCode() ?? 0);
                hashCode = hashCode * 397 ^ (Explanation?.GetHashCode() ?? 0);
                hashCode = hashCode * 397 ^ (Title?.GetHashCode() ?? 0);
                hashCode = hashCode * 397 ^ (ReductionIcon?.GetHashCode() ?? 0);
                return hashCode;
            }
        }

        #endregion EqualsAndHashCode
    }
}
