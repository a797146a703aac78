/*
 * Holds the person a ticket is issued to and shows their name as the selected value. Setting
 * CurrentTicketHolder refreshes the empty flag of the bound product parameter and rebuilds Title.
 * SetNewTicketHolder accepts only holders that pass TicketHolderConfig.IsTicketHolderValid. A
 * holder set before a product parameter is bound is reflected once SetProductParameters binds one.
 */
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.InputValidation;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.Ticketing.ProductParameter;
using Ralranor.App.Module.Ticketing.ProductParameter.TicketHolder;
using Ralranor.App.Core.Extensions;

namespace Ralranor.App.Common.ProductPresentation.ProductParameter.TicketHolder
{
    public class TicketHolderParameter : ParameterValueApp
    {
        private readonly ICoreApp _coreApp;

        private ProductParameterApp _productParameter;
        private string _title;
        private Module.Ticketing.ProductParameter.TicketHolder.TicketHolder _currentTicketHolder;

        /// <summary>
        /// This initializes a new instance of the TicketHolderParameter.
        /// </summary>
        public TicketHolderParameter(
            ICoreApp coreApp,
            Module.Ticketing.ProductParameter.TicketHolder.TicketHolder initialTicketHolder,
            TicketHolderConfig ticketHolderConfig)
        {
            // Must be assigned before CurrentTicketHolder, whose setter reads the resource service
            // through it when the initial holder is null.
            _coreApp = coreApp;
            CurrentTicketHolder = initialTicketHolder;

            TicketHolderConfig = ticketHolderConfig;
        }

        /// <summary>
        /// Holds the({FirstName} {LastName})-name in title format, which is displayed in the UI.
        /// </summary>
        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                SelectedItemAsString = value;
                ValueAssigningInProgressVisibility = VisibilityState.Collapsed;
            }
        }

        public TicketHolderConfig TicketHolderConfig { get; }

        public Module.Ticketing.ProductParameter.TicketHolder.TicketHolder CurrentTicketHolder
        {
            get { return _currentTicketHolder; }
            set
            {
                _currentTicketHolder = value;
                // Does nothing until a product parameter has been bound, because a null argument
                // is ignored.
                SetProductParameters(_productParameter);
                // Null name parts concatenate as empty, so FirstName "Ana" with LastName null
                // gives "Ana ". Without a holder, the please-enter resource text is used, or null
                // when there is no core app.
                Title = CurrentTicketHolder != null
                    ? (CurrentTicketHolder.FirstName + " " + CurrentTicketHolder.LastName)
                    : _coreApp?.GetService<IResourcesCacheService>().GetResString(ParameterConfig.PleaseEnterString);
            }
        }

        public override void SetProductParameters(ProductParameterApp productParameter)
        {
            if (productParameter != null)
            {
                _productParameter = productParameter;
                productParameter.IsEmpty = CurrentTicketHolder == null;
            }
        }

        /// <summary>
        /// Returns false and keeps the current holder when the candidate is null or fails
        /// validation. On success the holder is stored through CurrentTicketHolder, so the display
        /// and the empty flag follow.
        /// </summary>
        public bool SetNewTicketHolder(Module.Ticketing.ProductParameter.TicketHolder.TicketHolder ticketHolderToSet,
            InputDataValidation validation)
        {
            if (ticketHolderToSet != null)
            {
                var ticketHolder = ticketHolderToSet;
                if (TicketHolderConfig.IsTicketHolderValid(ticketHolder, validation))
                {
                    CurrentTicketHolder = ticketHolder;
                    return true;
                }
            }

            return false;
        }

        public override bool Equals(object obj)
        {
            return obj is TicketHolderParameter parameter && Equals(parameter);
        }

        protected bool Equals(TicketHolderParameter other)
        {
            return base.Equals(other) && CurrentTicketHolder == other.CurrentTicketHolder;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = base.GetHashCode();
                hashCode = (hashCode * 397) ^ (CurrentTicketHolder?.GetHashCode() ?? 0);
                return hashCode;
            }
        }
    }
}
