/*
 * Holds one recently used ticket as an ISpecialTicket, with its id, user, product item and the
 * time it was added, all settable after construction.
 */
using System;
using Ralranor.App.Common.ProductPresentation.ProductParameter;

namespace Ralranor.App.Common.SpecialTickets {
    public class RecentTicket : ISpecialTicket {
        public RecentTicket () { }

        /// <summary>
        /// Sets only Id; the other properties keep their defaults until assigned.
        /// </summary>
        public RecentTicket (Guid id) {
            Id = id;
        }

        public Guid Id { get; set; }

        public string User { get; set; }

        public ProductItem ProductItem { get; set; }
       
        public DateTime DateAdded { get; set; }
        }
}
