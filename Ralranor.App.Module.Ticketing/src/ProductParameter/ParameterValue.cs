namespace Ralranor.App.Module.Ticketing.ProductParameter
{
    /// <summary>
    /// Base of the values a product parameter can hold; setting one as a parameter's selected value
    /// lets the value mark the parameter filled (and set its icon). Equals compares the
    /// user-selection flag and the shown text.
    /// </summary>
    public class ParameterValue : IParameterValue
    {
        public virtual string SelectedItemAsString { get; set; }

        public bool UserSelection { get; set; }

        public virtual void SetProductParameters(IProductParameter productParameter) { }

        public override bool Equals(object obj)
        {
            return obj is IParameterValue other && Equals(other);
        }

        protected bool Equals(IParameterValue other)
        {
            return UserSelection == other.UserSelection && SelectedItemAsString == other.SelectedItemAsString;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = UserSelection.GetHashCode();
                hashCode = (hashCode * 397) ^ (SelectedItemAsString != null ? SelectedItemAsString.GetHashCode() : 0);
                return hashCode;
            }
        }
    }
}
