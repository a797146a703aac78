/*
 * Common shape of stored special tickets: a Guid marked as the sqlite-net primary key, an owner
 * string, a product item and the date added.
 */
using System;
using SQLite;
using Ralranor.App.Common.ProductPresentation.ProductParameter;

namespace Ralranor.App.Common.SpecialTickets
{

    public interface ISpecialTicket
    {
        [PrimaryKey]
        Guid Id { get; set; }

        string User { get; set; }

        ProductItem ProductItem { get; set; }

        DateTime DateAdded { get; set; }

    }
}
