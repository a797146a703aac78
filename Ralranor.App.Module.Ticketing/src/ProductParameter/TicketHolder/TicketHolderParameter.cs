/*
 * Holds the ticket holder for a ticket and keeps the owning product parameter's empty flag and
 * display title in step with it. The product parameter becomes known through SetProductParameters,
 * after which each change of CurrentTicketHolder updates IsEmpty and the title. SetNewTicketHolder
 * accepts only holders the config considers valid.
 */
namespace Ralranor.App.Module.Ticketing.ProductParameter.TicketHolder
{
    public class TicketHolderParameter : ParameterValue
    {
        public TicketHolderParameter(TicketHolder initialTicketHolder, TicketHolderConfig ticketHolderConfig)
        {
            // No product parameter is remembered yet, so the setter only sets the title: "Please
            // enter" for null, otherwise the two names.
            CurrentTicketHolder = initialTicketHolder;
            TicketHolderConfig = ticketHolderConfig;
        }

        private IProductParameter _productParameter;
        private string _title;
        public string Title
        {
            get => _title;
            set
            {
                _title = value;
                SelectedItemAsString = value;
            }
        }

        public TicketHolderConfig TicketHolderConfig { get; }

        private TicketHolder _currentTicketHolder;
        public TicketHolder CurrentTicketHolder
        {
            get => _currentTicketHolder;
            set
            {
                _currentTicketHolder = value;
                SetProductParameters(_productParameter);
                // Names are joined with one space and a null name becomes empty; e.g. a null first
                // name and last name "B" gives " B".
                Title = CurrentTicketHolder is null ? "Please enter" : $"{CurrentTicketHolder.FirstName} {CurrentTicketHolder.LastName}";
            }
        }



        /// <summary>
        /// A null argument keeps the previously remembered parameter.
        /// </summary>
        public override void SetProductParameters(IProductParameter productParameter)
        {
            if (productParameter != null)
            {
                _productParameter = productParameter;
                productParameter.IsEmpty = CurrentTicketHolder == null;
            }
        }

        /// <summary>
        /// Returns false and keeps the current holder for null or invalid input; an accepted holder
        /// is stored as given, not copied.
        /// </summary>
        public bool SetNewTicketHolder(TicketHolder ticketHolderToSet)
        {
            if (ticketHolderToSet != null)
            {
                var newTicketHolder = ticketHolderToSet;
                if (TicketHolderConfig.IsTicketHolderValid(newTicketHolder))
                {
                    CurrentTicketHolder = newTicketHolder;
                    return true;
                }
            }
            return false;
        }

        #region EqualsAndHashCode

        public override bool Equals(object obj)
        {
            return obj is TicketHolderParameter parameterValue && Equals(parameterValue);
        }

        protected bool Equals(TicketHolderParameter other)
        {
            // Uses TicketHolder's == so holders compare by field values and two nulls match.
            return base.Equals(other) && CurrentTicketHolder == other.CurrentTicketHolder;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = base.GetHashCode();
                // A null holder contributes zero here.
                hashCode = hashCode * 397 ^ (CurrentTicketHolder?.GetHashCode() ?? 0);
                return hashCode;
            }
        }

        #endregion EqualsAndHashCode
    }
}
