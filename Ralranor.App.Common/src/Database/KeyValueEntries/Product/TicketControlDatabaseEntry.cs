/*
 * Stores a ticket control, a type plus a string value, and rebuilds the TicketControlModel from
 * it. The type is mapped in both directions by DatabaseEntryEnumConverters, which keeps the stored
 * enum separate from the model's type.
 */
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Common.Database.KeyValueEntries.Enums;
using Ralranor.App.Module.VasWebApi.Models.Shop;

namespace Ralranor.App.Common.Database.KeyValueEntries.Product
{
    public class TicketControlDatabaseEntry : IKeyValueDatabaseEntry
    {
        #region Properties

        /// <summary>
        /// Nullable and passed to the converter as it is, so whatever a missing type turns into is
        /// decided there.
        /// </summary>
        public DatabaseEntryTicketControlTypes? Type { get; set; }

        public string Value { get; set; }

        #endregion

        #region Methods

        public TicketControlModel ToTicketControl()
        {
            return new TicketControlModel()
            {
                Type = DatabaseEntryEnumConverters.ToTicketControlTypes(Type),
                Value = Value
            };
        }

        /// <summary>
        /// Creates a database entry from the memory object
        /// </summary>
        /// <param name="ticketControlModel">The memory object</param>
        /// <returns>The database entry, or null if the memory object is null</returns>
        public static TicketControlDatabaseEntry FromTicketControl(TicketControlModel ticketControlModel)
        {
            // A null model gives a null entry instead of an exception.
            if (ticketControlModel == null)
                return null;

            return new TicketControlDatabaseEntry()
            {
                Type = DatabaseEntryEnumConverters.FromTicketControlTypes(ticketControlModel.Type),
                Value = ticketControlModel.Value
            };
        }
        #endregion
    }
}
