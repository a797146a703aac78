/*
 * Validates ticket orders and signup data for the ticketing service. ProductCompletelyDefined
 * checks each parameter set of a product for required parameters that are present and complete.
 * When one is missing, it calls FindMissingParameters to write the first specific error into a
 * caller-supplied OrderingError. It then works out a tariff date and asks the product service to
 * validate each set's IDs. The signup helpers are separate: ValidateSignupInformation accepts a
 * registration code plus email, or a first and last name. CheckSignupWithAddressCharacterLimit
 * returns the first address field longer than its configured limit as an error result.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Transactions;
using Newtonsoft.Json;
using Ralranor.App.Core.Logging;
using Ralranor.App.Module.Payment.LogPay;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.Contracts.Products;
using Ralranor.App.Module.Ticketing.Contracts.Purchase;
using Ralranor.App.Module.Ticketing.Contracts.User;
using Ralranor.App.Module.Ticketing.TicketingService.Common;
using Ralranor.App.Module.Ticketing.TicketingService.Configs;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Order;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Purchase;
using Ralranor.App.Module.Ticketing.TicketingService.Utilities;
using Ralranor.Api.Core.Contracts;

namespace Ralranor.App.Module.Ticketing.TicketingService
{
	// ReSharper disable once ClassNeverInstantiated.Global
	public partial class TicketingService : ITicketingService
	{
		/// <summary>
		/// Walks the required types in their given order, sets Error on the passed object and
		/// returns it at the first gap, so only one error is ever reported. If nothing is missing,
		/// the same object comes back with Error untouched.
		/// </summary>
		public OrderingError FindMissingParameters(IEnumerable<ProductParameterType> requiredParameters, IProductParameterSet ParameterSet, OrderingError orderingError)
		{
			foreach (var requiredParameter in requiredParameters)
			{
				switch (requiredParameter)
				{
					// Every case except the two station cases only tests presence. The station
					// cases also need a non-empty tariff point id.
					case ProductParameterType.PassengerClass:
						{
							if (ParameterSet.ProductParameters.FirstOrDefault(pp => pp.Type == requiredParameter) == null)
							{
								orderingError.Error = OrderErrors.NoPassengerClassSelected;
								return orderingError;
							}
							break;
						}
					case ProductParameterType.StartStation:
						{
							// A direct cast, so a parameter of this type held in another class
							// throws InvalidCastException instead of counting as missing.
							var ssp = (Ralranor.App.Module.Ticketing.NewProductParameter.StartStationParameter)ParameterSet.ProductParameters.FirstOrDefault(pp => pp.Type == requiredParameter);
							if (ssp == null)
							{
								orderingError.Error = OrderErrors.NoStartStationSelected;
								return orderingError;
							}
                            // A null TariffPoint yields a null id through ?. and is reported like
                            // an empty id.
                            if (string.IsNullOrEmpty(ssp.TariffPoint?.Id))
							{
								orderingError.Error = OrderErrors.NoStartStationTpSelected;
								return orderingError;
							}
							break;
						}
					case ProductParameterType.DestinationStation:
						{
							var dsp = (Ralranor.App.Module.Ticketing.NewProductParameter.DestinationStationParameter)ParameterSet.ProductParameters.FirstOrDefault(pp => pp.Type == requiredParameter);
							if (dsp == null)
							{
								orderingError.Error = OrderErrors.NoDestinationStationSelected;
								return orderingError;
							}
							if (string.IsNullOrEmpty(dsp.TariffPoint?.Id))
							{
								orderingError.Error = OrderErrors.NoDestinationStationTpSelected;
								return orderingError;
							}
							break;
						}
					case ProductParameterType.PriceLevel:
						{
							if (ParameterSet.ProductParameters.FirstOrDefault(pp => pp.Type == requiredParameter) == null)
							{
								orderingError.Error = OrderErrors.NoPriceLevelSelected;
								return orderingError;
							}
							break;
						}
					case ProductParameterType.Validity:
						{
							if (ParameterSet.ProductParameters.FirstOrDefault(pp => pp.Type == requiredParameter) == null)
							{
								orderingError.Error = OrderErrors.NoValiditySelected;
								return orderingError;
							}
							break;
						}
					case ProductParameterType.TariffClass:
						{
							if (ParameterSet.ProductParameters.FirstOrDefault(pp => pp.Type == requiredParameter) == null)
							{
								orderingError.Error = OrderErrors.NoTariffClassSelected;
								return orderingError;
							}
							break;
						}
					case ProductParameterType.ServiceClass:
						{
							if (ParameterSet.ProductParameters.FirstOrDefault(pp => pp.Type == requiredParameter) == null)
							{
								orderingError.Error = OrderErrors.NoServiceClassSelected;
								return orderingError;
							}
							break;
						}
					// Only this member and the cases above are handled. A required type without a
					// case, such as Reduction, reaches the default branch and throws.
					case ProductParameterType.ReductiondDisessentialised:
						{
							if (ParameterSet.ProductParameters.FirstOrDefault(pp => pp.Type == requiredParameter) == null)
							{
								orderingError.Error = OrderErrors.NoReductionSelected;
								return orderingError;
							}
							break;
						}
					case ProductParameterType.Gattung:
						{
							if (ParameterSet.ProductParameters.FirstOrDefault(pp => pp.Type == requiredParameter) == null)
							{
								orderingError.Error = OrderErrors.NoGatungSelected;
								return orderingError;
							}
							break;
						}
					case ProductParameterType.ReductionCard:
						{
							if (ParameterSet.ProductParameters.FirstOrDefault(pp => pp.Type == requiredParameter) == null)
							{
								orderingError.Error = OrderErrors.NoReductionCardSelected;
								return orderingError;
							}
							break;
						}
					case ProductParameterType.WhbmVersion:
						{
							if (ParameterSet.ProductParameters.FirstOrDefault(pp => pp.Type == requiredParameter) == null)
							{
								orderingError.Error = OrderErrors.NoWhbmVersionSelected;
								return orderingError;
							}
							break;
						}
					case ProductParameterType.AZGVersion:
						{
							if (ParameterSet.ProductParameters.FirstOrDefault(pp => pp.Type == requiredParameter) == null)
							{
								orderingError.Error = OrderErrors.NoAZGVersionSelected;
								return orderingError;
							}
							break;
						}
					default:
						throw new ArgumentOutOfRangeException();
				}
			}
			return orderingError;
		}

		/// <summary>
		/// Completeness is judged by the parameter itself, given the service's shared _timeService.
		/// </summary>
		bool CallCompleteParameter(IProductParameter param)
		{
			return param.IsComplete(_timeService);
		}

		/// <summary>
		/// Returns false at the first parameter set that fails, in two stages: structural checks on
		/// every set, then product-service validation. orderingError may be null. It is only filled
		/// when it is an OrderingError instance, and only during the structural stage.
		/// </summary>
		public bool ProductCompletelyDefined(IProduct product, IOrderingError orderingError = null)
		{
			var requiredParams = product.RequiredParameters;

			foreach (var ppSet in product.ProductParameterSets)
			{
				// Presence test: any required type with no matching parameter in this set fails
				// the product.
				if (requiredParams.Any(requiredParam => ppSet.ProductParameters.FirstOrDefault(pp => pp.Type == requiredParam) == null))
				{
						if (orderingError is OrderingError missingError)
							FindMissingParameters(requiredParams, ppSet, missingError);
						return false;
				}

				// Only parameters of a required type are checked for completeness; extra
				// parameters are ignored. FindMissingParameters only detects absence and empty
				// station tariff points. For a parameter that is present but incomplete for
				// another reason, Error is left as it was.
				if (ppSet.ProductParameters.Where(param => requiredParams.Contains(param.Type)).Any(param => !CallCompleteParameter(param)))
				{
					if (orderingError is OrderingError incompleteError)
						FindMissingParameters(requiredParams, ppSet, incompleteError);
					return false;
				}
			}

			var valid = true;
			// TarifInfo must be a two-digit day, two-digit month and four-digit year joined by
			// dots. Anything else, including a single-digit day or a null value, fails the parse.
			var validForCreationDateValid = DateTime.TryParseExact(product.TarifInfo, "dd.MM.yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out var validForCreationDateBuilt);

		   // Fallback: the tariff version is looked up from product.Pv at the current server time.
		   if (!validForCreationDateValid)
                validForCreationDateBuilt = _productService.GetPossibleTariffVersion(product.Pv, _timeService.CurrentServerTime);

			foreach (var x in product.ProductParameterSets)
			{
				// The product class id is the default, replaced by the set's Gattung parameter id
				// when that id is not blank.
				var gattungsId = product.ProductClassId;
				if (x.ProductParameters.FirstOrDefault(p => p.Type == ProductParameterType.Gattung) is NewProductParameter.GattungsParameter gattungsParam && !string.IsNullOrWhiteSpace(gattungsParam.Id))
				{
					gattungsId = gattungsParam.Id;
				}

				// A type absent from the set gives a null id, since ?. turns the missing parameter
				// into null. As above, the direct casts throw if a parameter has an unexpected
				// class.
				var productIds = new ProductService.ProductIds
				{
					GattungsId = gattungsId,
					PriceLevelId = ((NewProductParameter.PriceLevelParameter)x.ProductParameters.FirstOrDefault(p => p.Type == ProductParameterType.PriceLevel))?.Id,
					ValidityId = ((NewProductParameter.ValidityParameter)x.ProductParameters.FirstOrDefault(p => p.Type == ProductParameterType.Validity))?.Id,
					TariffClassId = ((NewProductParameter.TariffClassParameter)x.ProductParameters.FirstOrDefault(p => p.Type == ProductParameterType.TariffClass))?.Id,
					ServiceClassId = ((NewProductParameter.ServiceClassParameter)x.ProductParameters.FirstOrDefault(p => p.Type == ProductParameterType.ServiceClass))?.Id,
					ReductionId = ((NewProductParameter.ReductionParameter)x.ProductParameters.FirstOrDefault(p => p.Type == ProductParameterType.Reduction))?.Id
				};

				// Each set is validated against the same tariff id and date. The first rejection
				// ends the loop with false, and orderingError is not touched here.
				var validation = _productService.Validate(productIds, product.TarifId, validForCreationDateBuilt);
				if (!validation)
				{
					valid = false;
					break;
				}
			}

			return valid;
		}

		/// <summary>
		/// Two ways to pass: a non-blank registration code together with a non-blank email, or else
		/// a non-blank first and last name. A null argument makes every ?. test blank and returns
		/// false.
		/// </summary>
		private bool ValidateSignupInformation(ISignupInformation signupInformation)
	   {
			// The explicit cast to ICredentials throws InvalidCastException when a non-null object
			// does not implement that interface.
			if (!string.IsNullOrWhiteSpace(signupInformation?.RegistrationCode) && !string.IsNullOrWhiteSpace(((ICredentials)signupInformation)?.Email))
			{
				return true;
			}

			if (string.IsNullOrWhiteSpace(signupInformation?.FirstName) || string.IsNullOrWhiteSpace(signupInformation?.LastName))
			{
				return false;
			}

			return true;
	   }

        /// <summary>
        /// Fields are checked in a fixed order per address, and the first field over its limit
        /// decides the error, so reordering the checks changes which error callers see. A null
        /// limit config skips every check. A null field also passes, because null compared with an
        /// int via &gt; is false. For example, with a Street limit of 5, a street of 6 characters
        /// returns InternalErrorInvoiceStreetTooLong.
        /// </summary>
        private IResult<EmptyContent, Contracts.User.SignUpWithAddressError> CheckSignupWithAddressCharacterLimit(
			IEnumerable<IAddress> addresses)
        {
          
            // foreach over a null addresses sequence throws NullReferenceException, so callers
            // must pass at least an empty sequence. An empty sequence passes.
            foreach (var address in addresses)
            {
                if (_addressCharacterLimitConfig != null)
                {
                    // ToCharArray().Length equals the string's Length in UTF-16 code units, so
                    // characters outside the basic plane count as two.
                    if (address.CompanyName?.ToCharArray().Length > _addressCharacterLimitConfig.CompanyName)
                    {
                        return TicketingServiceResult<EmptyContent, SignUpWithAddressError>.CreateSpecificError(
                            SignUpWithAddressError.InternalErrorInvoiceCompanyNameTooLong);
                    }

                    if (address.Firstname?.ToCharArray().Length > _addressCharacterLimitConfig.FirstName)
                    {
                        return TicketingServiceResult<EmptyContent, SignUpWithAddressError>.CreateSpecificError(
                            SignUpWithAddressError.InternalErrorInvoiceFirstNameTooLong);
                    }

                    if (address.Lastname?.ToCharArray().Length > _addressCharacterLimitConfig.LastName)
                    {
                        return TicketingServiceResult<EmptyContent, SignUpWithAddressError>.CreateSpecificError(
                            SignUpWithAddressError.InternalErrorInvoiceLastNameTooLong);
                    }

                    if (address.InvoiceEmail?.ToCharArray().Length > _addressCharacterLimitConfig.InvoiceEmail)
                    {
                        return TicketingServiceResult<EmptyContent, SignUpWithAddressError>.CreateSpecificError(
                            SignUpWithAddressError.InternalErrorInvoiceEmailTooLong);
                    }

                    if (address.Street?.ToCharArray().Length > _addressCharacterLimitConfig.Street)
                    {
                        return TicketingServiceResult<EmptyContent, SignUpWithAddressError>.CreateSpecificError(
                            SignUpWithAddressError.InternalErrorInvoiceStreetTooLong);
                    }

                    if (address.HouseNumber?.ToCharArray().Length > _addressCharacterLimitConfig.HouseNumber)
                    {
                        return TicketingServiceResult<EmptyContent, SignUpWithAddressError>.CreateSpecificError(
                            SignUpWithAddressError.InternalErrorInvoiceHousenumberTooLong);
                    }

                    if (address.HouseNumberAddition?.ToCharArray().Length > _addressCharacterLimitConfig.HouseNumberAddition)
                    {
                        return TicketingServiceResult<EmptyContent, SignUpWithAddressError>.CreateSpecificError(
                            SignUpWithAddressError.InternalErrorInvoiceHousenumberAdditionTooLong);
                    }

                    if (address.Zip?.ToCharArray().Length > _addressCharacterLimitConfig.Zip)
                    {
                        return TicketingServiceResult<EmptyContent, SignUpWithAddressError>.CreateSpecificError(
                            SignUpWithAddressError.InternalErrorInvoiceZipTooLong);
                    }

                    if (address.City?.ToCharArray().Length > _addressCharacterLimitConfig.City)
                    {
                        return TicketingServiceResult<EmptyContent, SignUpWithAddressError>.CreateSpecificError(
                            SignUpWithAddressError.InternalErrorInvoiceCityTooLong);
                    }
                }
            }

            // Success is expressed as a specific error of None rather than a separate success
            // result, so callers must compare the error value against None.
            return TicketingServiceResult<EmptyContent, SignUpWithAddressError>
                .CreateSpecificError(SignUpWithAddressError.None);
        }
    }
}
