/*
 * Holds a list of passengers that grows or shrinks to a requested count and reports whether all
 * their names are entered. SetPassengerCount adds entries built from PassengerConfig, or removes
 * entries from the end, then calls Update. Update hides the loading indicator, refreshes the
 * IsEmpty flag on the last product parameter it was given, and sets Title from a resource string.
 * That string depends on whether any name input is still invalid. Equality also requires the same
 * passenger count and passengers that match in order.
 */
using System;
using System.Linq;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Core.Menus;
using Ralranor.App.Module.Ticketing.ProductParameter;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.UITest.Shared;
using IResourcesCacheService = Ralranor.App.Core.Contracts.IResourcesCacheService;

namespace Ralranor.App.Common.ProductPresentation.ProductParameter
{
    public class PassengerParameter : ParameterValueApp
    {
        private readonly ICoreApp _coreApp;
        /// <summary>
        /// The last non-null product parameter passed to SetProductParameters. It stays null until
        /// the first such call, and until then the refresh calls in SetPassengerCount and Update
        /// have no effect.
        /// </summary>
        private ProductParameterApp _productParameter;
        private string _title;

        public PassengerParameter(ICoreApp coreApp, PassengerConfig passengerConfig)
        {
            _coreApp = coreApp;
            PassengerConfig = passengerConfig;

            // Shows the selected summary text in the attention color.
            GetCurrentSelectedItemStringColor = () => ParameterConfig.AttentionTextColor;

            Passengers = new ObservableList<Passenger>();
            TestAutomationId = UITestAutomation.Ticketing.PassengerParameterTestAutomationId;
        }

        public PassengerConfig PassengerConfig { get; }

        public ObservableList<Passenger> Passengers { get; }

        public int PassengerCount => Passengers.Count;

        /// <summary>
        /// Changes the list only when the count differs, so Update runs only on a real change.
        /// SetProductParameters still runs every time. A count of 0 empties the list.
        /// </summary>
        public void SetPassengerCount(int passengerCount)
        {
            if (passengerCount != PassengerCount)
            {
                if (passengerCount > PassengerCount)
                {
                    int passengerCountBefore = PassengerCount;

                    int passengerToAdd = passengerCount - PassengerCount;
                    for (int passengerIndex = 1; passengerIndex <= passengerToAdd; passengerIndex++)
                    {
                        // New titles continue the numbering. For example, going from 2 to 4
                        // passengers formats PassengerFormatString with 3 and then 4.
                        int passengerIndexOneBased = passengerCountBefore + passengerIndex;
                        Passenger passenger = new Passenger
                        {
                            Title = string.Format(PassengerConfig.PassengerFormatString, passengerIndexOneBased),
                            FirstNameInput = new TextInputItem()
                            {
                                Title = PassengerConfig.FirstNameHint,
                                Hint = PassengerConfig.FirstNameHint,
                                Type = TextInputTyp.Alphabetic,
                            },

                            LastNameInput = new TextInputItem()
                            {
                                Title = PassengerConfig.LastNameHint,
                                Hint = PassengerConfig.LastNameHint,
                                Type = TextInputTyp.Alphabetic,
                            },
                        };
                        Passengers.Add(passenger);
                    }

                    // Clears LastItem on every entry and sets it only on the final passenger's
                    // last-name input. The passenger that was last before the growth is no longer
                    // last.
                    for (int passengerIndex = 0; passengerIndex < Passengers.Count; passengerIndex++)
                    {
                        Passenger passenger = Passengers[passengerIndex];
                        passenger.FirstNameInput.LastItem = false;
                        passenger.LastNameInput.LastItem = false;

                        if (passengerIndex == Passengers.Count - 1)
                        {
                            passenger.LastNameInput.LastItem = true;
                        }
                    }
                }
                else
                {
                    int passengerCountBefore = PassengerCount;
                    int passengerToRemove = PassengerCount - passengerCount;
                    for (int passengerIndex = 1; passengerIndex <= passengerToRemove; passengerIndex++)
                    {
                        // Removes from the end. For example, going from 5 to 3 removes index 4 and
                        // then index 3, so the earlier entries keep their titles.
                        int passengerIndexZeroBased = passengerCountBefore - passengerIndex;
                        Passengers.RemoveAt(passengerIndexZeroBased);
                    }
                }

                Update();
            }

            SetProductParameters(_productParameter);
        }

        /// <summary>
        /// Setting the title also sets the displayed selection text and hides the value-assigning
        /// indicator.
        /// </summary>
        public string Title { get => _title; set
            {
                _title = value;
                SelectedItemAsString = value;
                ValueAssigningInProgressVisibility = Core.Utilities.VisibilityState.InVisible;
            }
        }

        public override void SetProductParameters(ProductParameterApp productParameter)
        {
            if (productParameter != null)
            {
                _productParameter = productParameter;
                // IsEmpty is true when any passenger fails PassengerInvalid. An empty list gives
                // false.
                productParameter.IsEmpty = Passengers.Any(p => PassengerInvalid(p));
            }
        }

        public override bool Equals(object obj)
        {
            return obj is PassengerParameter other && Equals(other);
        }

        protected bool Equals(PassengerParameter other)
        {
            // Uses Passenger.Equals pairwise in list order, so the same passengers in a different
            // order are not equal.
            return base.Equals(other) && PassengerCount == other.PassengerCount && ComparePassengers(other.Passengers);
        }

        public override int GetHashCode()
        {
            int hashCode = base.GetHashCode();
            hashCode = (hashCode * 397) ^ PassengerCount.GetHashCode();
            // Uses the list object's own hash rather than a hash of the passengers' contents.
            hashCode = (hashCode * 397) ^ (Passengers != null ? Passengers.GetHashCode() : 0);
            return hashCode;
        }

        private bool ComparePassengers(ObservableList<Passenger> passengers)
        {
            // Two missing lists count as equal, and a single missing list makes the comparison
            // unequal.
            if (Passengers == null && passengers == null)
            {
                return true;
            }

            if (Passengers == null || passengers == null)
            {
                return false;
            }

            bool passengersEqual = Passengers.SequenceEqual(passengers);
            return passengersEqual;
        }

        public void Update()
        {
            // Hides the indicator before the title is set, then refreshes IsEmpty so it matches
            // the inputs.
            ValueAssigningInProgressVisibility = Core.Utilities.VisibilityState.InVisible;
            SetProductParameters(_productParameter);
            // Reads the name inputs directly, so every passenger must have both inputs, as entries
            // from SetPassengerCount do. Without a core app, Title becomes null.
            Title = _coreApp?.GetService<IResourcesCacheService>().GetResString(Passengers.Any(p => p.FirstNameInput.IsInputValid == false || p.LastNameInput.IsInputValid == false) ? ParameterConfig.PleaseEnterString : ParameterConfig.FullyEnteredString);
        }

        /// <summary>
        /// A Cardholder entry is always invalid, and types other than Passenger or Cardholder are
        /// always valid. A Passenger entry is invalid if either name is missing. The input's
        /// IsInputValid is used when an input exists, and otherwise the plain string is checked for
        /// whitespace. The last name is checked only when the first name is present.
        /// </summary>
        private bool PassengerInvalid(Passenger passenger)
        {
            if (passenger.CollectionType != DataCollectionTypes.Cardholder)
            {
                if (passenger.CollectionType == DataCollectionTypes.Passenger)
                {
                    bool firstnameMissing = passenger.FirstNameInput == null ? string.IsNullOrWhiteSpace(passenger.FirstName) : !passenger.FirstNameInput.IsInputValid;
                    if (!firstnameMissing)
                    {
                        bool lastnameMissing = passenger.LastNameInput == null ? string.IsNullOrWhiteSpace(passenger.LastName) : !passenger.LastNameInput.IsInputValid;
                        return lastnameMissing;
                    }

                    return true;
                }

                return false;
            }

            return true;
        }
    }
}
