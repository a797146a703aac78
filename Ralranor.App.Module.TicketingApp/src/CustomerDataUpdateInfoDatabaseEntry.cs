/*
 * Stores one optional timestamp as an entry for a key-value database.
 */
using Ralranor.Api.Core.Contracts;
using System;

namespace Ralranor.App.Module.TicketingApp
{
    public class CustomerDataUpdateInfoDatabaseEntry : IKeyValueDatabaseEntry
    {
        /// <summary>
        /// Stays null until a time is assigned.
        /// </summary>
        public DateTime? LastTime { get; set; }
    }
}
