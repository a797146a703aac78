/*
 * Decides whether a product parameter has been filled in enough to go on. The general IsComplete
 * receives an IProductParameter, finds its concrete kind through a chain of type checks and passes
 * it to the matching typed overload; an unknown kind raises ArgumentException. Most overloads test
 * only that one identifying value is present. The traveller overload compares counts. The
 * trip-date and return-date overloads compare the selected date with server time from the
 * ITimeService plus the advance-purchase window.
 */
using Ralranor.App.Module.Ticketing.Contracts.Products;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.Contracts;
using System;
using System.Linq;

namespace Ralranor.App.Module.Ticketing.TicketingService.Utilities
{
    /// <summary>
    /// Provides extension methods for validation, ...
    /// </summary>
    public static class ProductExtensions
    {
        /// <summary>
        /// Able to determine completeness of all parameters in abstract method
        /// </summary>
        /// <param name="parameter">The product parameter</param>
        /// <param name="timeService"> TimeService for providing the request timestamps</param>
        /// <exception cref="System.ArgumentException">Missing Product Parameter (type)</exception>
        /// <returns>completion</returns>
        public static bool IsComplete(this IProductParameter parameter, ITimeService timeService)
        {
            // Each block casts with as and then pattern-matches. A failed cast gives null, which
            // matches no case, so control falls through to the next block. The first matching type
            // decides the result.
            switch (parameter as NewProductParameter.PersonalizationDataParameter)
            {
                case NewProductParameter.PersonalizationDataParameter personalizationDataParameter:
                    return personalizationDataParameter.IsComplete();
            }

            switch (parameter as NewProductParameter.DestinationStationParameter)
            {
                case NewProductParameter.DestinationStationParameter destinationStationParameter:
                    return destinationStationParameter.IsComplete();
            }

            switch (parameter as NewProductParameter.PriceLevelParameter)
            {
                case NewProductParameter.PriceLevelParameter priceLevelParameter:
                    return priceLevelParameter.IsComplete();
            }

            switch (parameter as NewProductParameter.StartStationParameter)
            {
                case NewProductParameter.StartStationParameter startStationParameter:
                    return startStationParameter.IsComplete();
            }

            switch (parameter as NewProductParameter.TariffClassParameter)
            {
                case NewProductParameter.TariffClassParameter tariffClassParameter:
                    return tariffClassParameter.IsComplete();
            }

            switch (parameter as NewProductParameter.TravellerParameter)
            {
                case NewProductParameter.TravellerParameter travellerParameter:
                    return travellerParameter.IsComplete();
            }

            // Only the trip-date and return-date branches use the time service.
            switch (parameter as NewProductParameter.TripDateParameter)
            {
                case NewProductParameter.TripDateParameter tripDateParameter:
                    return tripDateParameter.IsComplete(timeService);
            }

            switch (parameter as NewProductParameter.ValidityParameter)
            {
                case NewProductParameter.ValidityParameter validityParameter:
                    return validityParameter.IsComplete();
            }

            switch (parameter as NewProductParameter.ServiceClassParameter)
            {
                case NewProductParameter.ServiceClassParameter serviceClassParameter:
                    return serviceClassParameter.IsComplete();
            }

            switch (parameter as NewProductParameter.GattungsParameter)
            {
                case NewProductParameter.GattungsParameter concessionParameter:
                    return concessionParameter.IsComplete();
            }

            switch (parameter as NewProductParameter.ReductionParameter)
            {
                case NewProductParameter.ReductionParameter reductionParameter:
                    return reductionParameter.IsComplete();
            }

            switch (parameter as NewProductParameter.ReturnDateParameter)
            {
                case NewProductParameter.ReturnDateParameter returnDateParameter:
                    return returnDateParameter.IsComplete(timeService);
            }

            switch (parameter as NewProductParameter.OffentitlementParameter)
            {
                case NewProductParameter.OffentitlementParameter offentitlementParameter:
                    return offentitlementParameter.IsComplete();
            }

            switch (parameter as NewProductParameter.CurrencyForPayParameter)
            {
                case NewProductParameter.CurrencyForPayParameter currencyForPayParameter:
                    return currencyForPayParameter.IsComplete();
            }

            // Reached when no known kind matched. A null parameter also gets here, because every
            // cast yields null; reading parameter.Type then throws a NullReferenceException rather
            // than this ArgumentException.
            throw new ArgumentException(string.Format("ProductParameter missing (type:{0})", parameter.Type));
        }

        /// <summary>
        /// Checks if PersonalizationDataParameter is completed
        /// </summary>
        /// <param name="parameter">The personalization parameter.</param>
        /// <returns>isComplete</returns>
        public static bool IsComplete(this NewProductParameter.PersonalizationDataParameter parameter)
        {
            // Complete once entitlement reference data is attached; its contents are not
            // inspected.
            return parameter.EntitlementReferenceData != null;
        }

        /// <summary>
        /// Checks if DestinationStationParameter is completed
        /// </summary>
        /// <param name="parameter">The destination station parameter.</param>
        /// <returns>isComplete</returns>
        public static bool IsComplete(this NewProductParameter.DestinationStationParameter parameter)
        {
            // Only a selected tariff point counts; the start-station overload uses the same rule.
            return parameter.TariffPoint != null;
        }

        /// <summary>
        /// Checks if StartStationParameter is completed
        /// </summary>
        /// <param name="parameter">The start station parameter.</param>
        /// <returns>isComplete</returns>
        public static bool IsComplete(this NewProductParameter.StartStationParameter parameter)
        {
            return parameter.TariffPoint != null;
        }

        /// <summary>
        /// Price level completion
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public static bool IsComplete(this NewProductParameter.PriceLevelParameter parameter)
        {
            // Whitespace-only ids count as missing, so an id of "  " is incomplete; the tariff
            // class, validity, service class, Gattungs and reduction overloads use the same test.
            return !string.IsNullOrWhiteSpace(parameter.Id);
        }

        /// <summary>
        /// Tariff class completion
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public static bool IsComplete(this NewProductParameter.TariffClassParameter parameter)
        {
            return !string.IsNullOrWhiteSpace(parameter.Id);
        }

        /// <summary>
        /// Traveller completion
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public static bool IsComplete(this NewProductParameter.TravellerParameter parameter)
        {
            // Complete when exactly Count travellers are entered, or when LessAllowed and Count is
            // above the number of travellers; a Count below Travellers.Count is never complete.
            if (parameter.Count == parameter.Travellers.Count || (parameter.LessAllowed && parameter.Count > parameter.Travellers.Count))
            {
                // Example: Count 3 with 3 travellers returns true, and so does Count 3 with 2
                // travellers when LessAllowed is set. Count 2 with 3 travellers reaches false.
                // Travellers is read without a null check, so it must be set.
                return true;
            }

            return false;
        }

        /// <summary>
        /// Trip date completion
        /// </summary>
        /// <param name="parameter"></param>
        /// <param name="timeService"> TimeService for providing the request timestamps</param>
        /// <returns></returns>
        public static bool IsComplete(this NewProductParameter.TripDateParameter parameter, ITimeService timeService)
        {
            // Server time is read once, and every weekday and window check below uses that same
            // value.
            DateTime serverTime = timeService.CurrentServerTime;

            // Check provided dates for restrictions
            if (!parameter.PurchaseInAdvanceAllowed)
            {
                // Without advance purchase, only the "now" choice is complete, and weekday
                // restrictions are not checked at all in this branch.
                if (!parameter.TripDateNowSelected)
                {
                    return false;
                }
            }
            else
            {
                // Buying for now with advance purchase allowed: only the weekday restrictions
                // apply, tested against the server's current weekday.
                if (parameter.TripDateNowSelected)
                {
                    // current time is selected
                    // .. check with current time
                    if (parameter.PurchaseInAdvanceRestrictions?.Any() ?? false)
                    {
                        foreach (var restriction in parameter.PurchaseInAdvanceRestrictions)
                        {
                            // One restriction that lists the weekday is enough to reject. Example:
                            // the server date is a Sunday and any restriction contains Sunday, so
                            // the result is false.
                            if (restriction.NotAllowedWeekDays.Contains(serverTime.DayOfWeek))
                            {
                                return false;
                            }
                        }
                    }
                }
                else
                {
                    // A future trip needs a selected date; without one the parameter is
                    // incomplete.
                    if (!parameter.SelectedDate.HasValue)
                    {
                        return false;
                    }
                    // The window is added as whole seconds. Example: server time 10:00 with a
                    // window of 3600 gives 11:00. A selected time of 12:00 then fails the next
                    // check, while 10:30 passes. A selected date earlier than server time also
                    // passes, because only the upper limit is tested.
                    DateTime checkingDate = serverTime.Add(new TimeSpan(0, 0, Convert.ToInt32(parameter.PurchaseInAdvanceTimeWindow)));
                    if (checkingDate < parameter.SelectedDate)
                    {
                        return false;
                    }

                    // .. check with selected time
                    if (parameter.PurchaseInAdvanceRestrictions?.Any() ?? false)
                    {
                        foreach (var restriction in parameter.PurchaseInAdvanceRestrictions)
                        {
                            // For a chosen date, the restrictions are checked against the selected
                            // date's weekday, not the server's.
                            if (restriction.NotAllowedWeekDays.Contains(parameter.SelectedDate.Value.DayOfWeek))
                            {
                                return false;
                            }
                        }
                    }
                }
            }

            // Reached when advance purchase is allowed and no check rejected, or when advance
            // purchase is not allowed and "now" was selected.
            return true;
        }

        /// <summary>
        /// Return date completion
        /// </summary>
        /// <param name="parameter"></param>
        /// <param name="timeService"> TimeService for providing the request timestamps</param>
        /// <returns></returns>
        public static bool IsComplete(this NewProductParameter.ReturnDateParameter parameter, ITimeService timeService)
        {
            DateTime serverTime = timeService.CurrentServerTime;
            // Same upper limit as for the trip date, with no "now" choice and no weekday
            // restrictions. Example: server time 10:00 with a window of 7200 gives 12:00, so a
            // return at 13:00 is incomplete and one at 11:00 is complete.
            DateTime checkingDate = serverTime.Add(new TimeSpan(0, 0, Convert.ToInt32(parameter.PurchaseInAdvanceTimeWindow)));
            if (checkingDate < parameter.SelectedDate)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Validity completion
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public static bool IsComplete(this NewProductParameter.ValidityParameter parameter)
        {
            return !string.IsNullOrWhiteSpace(parameter.Id);
        }

        /// <summary>
        /// Service class completion
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public static bool IsComplete(this NewProductParameter.ServiceClassParameter parameter)
        {
            return !string.IsNullOrWhiteSpace(parameter.Id);
        }

        /// <summary>
        /// Gattung completion
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public static bool IsComplete(this NewProductParameter.GattungsParameter parameter)
        {
            return !string.IsNullOrWhiteSpace(parameter.Id);
        }

        /// <summary>
        /// Reduction completion
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public static bool IsComplete(this NewProductParameter.ReductionParameter parameter)
        {
            return !string.IsNullOrWhiteSpace(parameter.Id);
        }
        /// <summary>
        /// Offentitlement completion
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public static bool IsComplete(this NewProductParameter.OffentitlementParameter parameter)
        {
            // This kind is judged by IdentificationNumber rather than an Id.
            return !string.IsNullOrWhiteSpace(parameter.IdentificationNumber);
        }

        /// <summary> 
        /// Currency For Pay completion 
        /// </summary> 
        /// <param name="parameter"></param> 
        /// <returns></returns> 
        public static bool IsComplete(this NewProductParameter.CurrencyForPayParameter parameter)
        {
            // Only the presence of an amount matters, so an amount of 0 still counts as complete.
            if (parameter.Amount.HasValue)
            {
                return true;
            }

            return false;
        }
    }
}
