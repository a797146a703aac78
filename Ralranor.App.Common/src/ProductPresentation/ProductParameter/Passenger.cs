/*
 * Represents one traveler entry, with a display title, text inputs for first and last name, and
 * plain name strings. Json.NET calls the two ShouldSerialize methods before it writes the name
 * inputs. They clear each input's formatter and validation delegate, then return true so the
 * inputs are still written. Equality combines the base equality with the title and the plain name
 * strings.
 */
using System;
using Newtonsoft.Json;
using Ralranor.App.Core.BaseClasses;
using Ralranor.App.Core.Menus;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;

namespace Ralranor.App.Common.ProductPresentation.ProductParameter
{
    public class Passenger : MonitoredObject
    {
        public string Title { get => Get<string>(); set => Set(value); }
        public TextInputItem FirstNameInput { get => Get<TextInputItem>(); set => Set(value); }
        public TextInputItem LastNameInput { get => Get<TextInputItem>(); set => Set(value); }

        public Passenger() { }

        /// <summary>
        /// By default an entry stands for one traveler of the Passenger collection type, which is
        /// the type PassengerParameter checks for names.
        /// </summary>
        public int Quantity { get; set; } = 1;
        public SortOfPassengers Type { get; set; } = SortOfPassengers.Passengers;
        public DataCollectionTypes CollectionType { get; set; } = DataCollectionTypes.Passenger;
        public string FirstName { get; set; }
        public string LastName { get; set; }

        public bool ShouldSerializeFirstNameInput()
        {
            if (FirstNameInput != null)
            {
                // This changes the live input, not a copy, so the formatter and validation
                // delegate stay null after serialization.
                FirstNameInput.InputFormatter = null;
                FirstNameInput.InputValidControlFunction = null;
            }
            // Always true, so clearing the delegates never stops the input itself from being
            // written.
            return true;
        }

        public bool ShouldSerializeLastNameInput()
        {
            if (LastNameInput != null)
            {
                LastNameInput.InputFormatter = null;
                LastNameInput.InputValidControlFunction = null;
            }
            return true;
        }

        public override bool Equals(object obj)
        {
            return obj is Passenger other && Equals(other);
        }

        protected bool Equals(Passenger other)
        {
            // Compares the plain FirstName and LastName strings, not the text inputs, and also
            // requires base.Equals from MonitoredObject to hold.
            return base.Equals(other) && Title == other.Title && FirstName == other.FirstName && LastName == other.LastName;
        }

        public override int GetHashCode()
        {
            int hashCode = base.GetHashCode();
            hashCode = (hashCode * 397) ^ (Title != null ? Title.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (FirstName != null ? FirstName.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (LastName != null ? LastName.GetHashCode() : 0);
            return hashCode;
        }
    }
}
