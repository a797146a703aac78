/*
 * Represents one selectable service class with id, title, explanation and icon. Selecting it
 * copies its icon onto an icon-capable parameter and marks that parameter as filled.
 */
namespace Ralranor.App.Module.Ticketing.ProductParameter
{
    public class ServiceClassParameter : ParameterValue
    {
        // Id for selected Gattung (serviceClassID)
        public ServiceClassParameter(string gattungsId, string gattungsTitle)
        {
            Id = gattungsId;
            Title = gattungsTitle;
        }

        public string Explanation { get; set; }
        public string Id { get; set; }

        public string ServiceClassIcon { get; set; }

        private string _title;
        public string Title
        {
            get => _title;
            set
            {
                // The title doubles as the displayed text, starting with the constructor's title.
                _title = value;
                SelectedItemAsString = value;
            }
        }

        /// <summary>
        /// A null ServiceClassIcon still overwrites the parameter's icon; parameters without an
        /// icon only get IsEmpty cleared.
        /// </summary>
        public override void SetProductParameters(IProductParameter productParameter)
        {
            if (productParameter is IProductParameterWithIcon productParameterWithIcon)
            {
                productParameterWithIcon.Icon = ServiceClassIcon;
            }

            productParameter.IsEmpty = false;
        }


        #region EqualsAndHashCode

        public override bool Equals(object obj)
        {
            return obj is ServiceClassParameter parameterValue && Equals(parameterValue);
        }

        protected bool Equals(ServiceClassParameter other)
        {
            // ServiceClassIcon is not compared, and the hash below also leaves it out, so values
            // differing only by icon are equal and hash alike.
            return base.Equals(other) && Id == other.Id && Explanation == other.Explanation && Title == other.Title;
        }

        public override int GetHashCode()
        {
            // Overflow in the 397 multiply-xor chain wraps because of the unchecked block.
            unchecked
            {
                // A null Id, Explanation or Title hashes as 0.
                int hashCode = base.GetHashCode();
                hashCode = hashCode * 397 ^ (Id?.GetHashCode() ?? 0);
                hashCode = hashCode * 397 ^ (Explanation?.GetHashCode() ?? 0);
                hashCode = hashCode * 397 ^ (Title?.GetHashCode() ?? 0);
                return hashCode;
            }
        }

        #endregion EqualsAndHashCode
    }
}
