/*
 * Converts application-side parameter values into key-value entries that can be stored, and back
 * again. An abstract base holds the display and selection state shared by all stored parameters.
 * Every concrete subclass rebuilds its live parameter through ToParameterValue, while the static
 * FromParameterValue picks a subclass converter by testing the runtime type of the incoming value.
 * Saving goes through the base as a single entry point, and restoring goes through whichever
 * subclass was stored.
 */
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Common.Database.KeyValueEntries.Product.ProductParameter;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Common.ProductPresentation.ProductParameter.TicketHolder;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Utilities;

namespace Ralranor.App.Common.Database.KeyValueEntries.Product
{
    public abstract class ParameterValueAppDatabaseEntry : IKeyValueDatabaseEntry
    {
        #region Public Properties
        
        public string SelectedItemAsString { get; set; }
        public string TestAutomationId {get;set;}
        public bool UserSelection { get; set; }
        public VisibilityState ValueAssigningInProgressVisibility { get; set; }
        public IImage AdditionalActionImage { get; set; }
        public VisibilityState AdditionalActionImageVisibility { get; set; }
        public IImage IsSelectedImage { get; set; }
        #endregion // Public Properties

        #region Protected Methods

        /// <summary>
        /// Only derived entry types can call this. It sets nothing, so every property starts at its
        /// type default, such as null for the strings and images and false for UserSelection.
        /// </summary>
        protected ParameterValueAppDatabaseEntry()
        {
        }

        #endregion // Protected Methods

        #region Public Methods

        /// <summary>
        /// Rebuilds the live parameter from the stored fields and receives the core app instance to
        /// use during that construction. Every concrete subclass must supply it, because the base
        /// holds only the shared state and not the parameter-specific values.
        /// </summary>
        public abstract ParameterValueApp ToParameterValue(ICoreApp coreApp);

        /// <summary>
        /// Returns null both for a null argument and for a runtime type that none of the checks
        /// below recognises. A caller therefore cannot tell the two cases apart from the result
        /// alone.
        /// </summary>
        public static ParameterValueAppDatabaseEntry FromParameterValue(ParameterValueApp parameterValue)
        {
            if (parameterValue == null)
            {
                return null;
            }

            // The type tests run top to bottom and the first match wins. If one listed parameter
            // type derives from another, placing its check below the base type's check would route
            // it to the base type's converter instead.
            if (parameterValue is BeginParameter beginParameter)
            {
                // Delegates to the matching entry type's own static converter, which owns the
                // field mapping for that parameter type; the later branches follow the same
                // pattern.
                return BeginParameterDatabaseEntry.FromParameterValue(
                    beginParameter);
            }

            if (parameterValue is BirthDateParameter birthDateParameter)
            {
                return BirthDateParameterDatabaseEntry.FromParameterValue(
                    birthDateParameter);
            }

            if (parameterValue is DestParameter destParameter)
            {
                return DestParameterDatabaseEntry.FromParameterValue(
                    destParameter);
            }

            if (parameterValue is GattungsParameter gattungsParameter)
            {
                return GattungsParameterDatabaseEntry.FromParameterValue(
                    gattungsParameter);
            }
            
            if (parameterValue is IdentificationParameter identificationParameter)
            {
                return IdentificationParameterDatabaseEntry.FromParameterValue(
                    identificationParameter);
            }

            if (parameterValue is PriceLevelParameter priceLevelParameter)
            {
                return PriceLevelParameterDatabaseEntry.FromParameterValue(
                    priceLevelParameter);
            }

            if (parameterValue is ReductionParameter reductionParameter)
            {
                return ReductionParameterDatabaseEntry.FromParameterValue(
                    reductionParameter);
            }
            
            if (parameterValue is ReturnDateParameter returnDateParameter)
            {
                return ReturnDateParameterDatabaseEntry.FromParameterValue(
                    returnDateParameter);
            }
            
            if (parameterValue is ServiceClassParameter serviceClassParameter)
            {
                return ServiceClassParameterDatabaseEntry.FromParameterValue(
                    serviceClassParameter);
            }

            if (parameterValue is StartParameter startParameter)
            {
                return StartParameterDatabaseEntry.FromParameterValue(
                    startParameter);
            }

            if (parameterValue is TariffClassParameter tariffClassParameter)
            {
                return TariffClassParameterDatabaseEntry.FromParameterValue(
                    tariffClassParameter);
            }

            if (parameterValue is ValidityParameter validityParameter)
            {
                return ValidityParameterDatabaseEntry.FromParameterValue(
                    validityParameter);
            }

            if (parameterValue is ViaParameter viaParameter)
            {
                return FromParameterValue(viaParameter);
            }

            if (parameterValue is PassengerParameter passengerParameter)
            {
                return PassengerParameterDatabaseEntry.FromParameterValue(
                    passengerParameter);
            }

            if (parameterValue is TicketHolderParameter ticketHolderParameter)
            {
                return TicketHolderParameterDatabaseEntry.FromParameterValue(
                    ticketHolderParameter);
            }

            // Reached for any ParameterValueApp subtype not listed above, so a new parameter type
            // needs its own branch here or this method yields null for it.
            return null;
        }

        #endregion // Public Methods
    }
}
