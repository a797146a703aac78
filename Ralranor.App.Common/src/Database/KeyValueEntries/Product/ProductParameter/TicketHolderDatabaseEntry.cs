/*
 * Stores a ticket holder's names, optional birth date and gender as a key-value entry and converts
 * it to and from the TicketHolder model, with gender mapped between the stored enum and the
 * model's type through DatabaseEntryEnumConverters.
 */
using Ralranor.Api.Core.Contracts;
using System;

namespace Ralranor.App.Common.Database.KeyValueEntries.Product.ProductParameter
{
    using Database.KeyValueEntries.Enums;
    using Module.Ticketing.ProductParameter.TicketHolder;

    public class TicketHolderDatabaseEntry : IKeyValueDatabaseEntry
    {
        public string FirstName { get; set; }

        public string LastName { get; set; }

        /// <summary>
        /// Nullable, so a holder without a birth date is kept as null in both directions.
        /// </summary>
        public DateTime? BirthDate { get; set; }

        public DatabaseEntryGender TicketHolderGender { get; set; }

        public TicketHolder ToTicketHolder()
        {
            return new TicketHolder()
            {
                FirstName = FirstName,
                BirthDate = BirthDate,
                LastName = LastName,
                TicketHolderGender = DatabaseEntryEnumConverters.ToGender(TicketHolderGender)
            };
        }

        /// <summary>
        /// A null holder gives a null entry, which TicketHolderParameterDatabaseEntry then stores
        /// as its current holder.
        /// </summary>
        public static TicketHolderDatabaseEntry FromTicketHolder(TicketHolder holder)
        {
            if (holder == null)
            {
                return null;
            }

            return new TicketHolderDatabaseEntry()
            {
                FirstName = holder.FirstName,
                BirthDate = holder.BirthDate,
                LastName = holder.LastName,
                TicketHolderGender = DatabaseEntryEnumConverters.FromGender(holder.TicketHolderGender)
            };
        }
    }
}
