/*
 * Stores a first name, last name, optional birth date and gender, with value equality over those
 * four fields. The == and != operators use the same equality and handle null, so two holders with
 * equal fields compare equal even when they are different objects.
 */
using System;
using System.Collections.Generic;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Module.Ticketing.Contracts.Common;

namespace Ralranor.App.Module.Ticketing.ProductParameter.TicketHolder
{
    public class TicketHolder : IKeyValueDatabaseEntry
    {
        public TicketHolder()
        {

        }
        /// <summary>
        /// Copies the four fields from another holder; passing null throws when its first field is
        /// read.
        /// </summary>
        public TicketHolder(TicketHolder ticketHolder)
        {
            FirstName = ticketHolder.FirstName;
            LastName = ticketHolder.LastName;
            BirthDate = ticketHolder.BirthDate;
            TicketHolderGender = ticketHolder.TicketHolderGender;
        }

        public string FirstName { get; set; }
        public string LastName { get; set; }
        public DateTime? BirthDate { get; set; }
        public Gender TicketHolderGender { get; set; }

        #region EqualsAndHashCode

        public override bool Equals(object obj)
        {
            return obj is TicketHolder ticketHolder &&
                   FirstName == ticketHolder.FirstName &&
                   LastName == ticketHolder.LastName &&
                   BirthDate == ticketHolder.BirthDate &&
                   TicketHolderGender == ticketHolder.TicketHolderGender;
        }

        public override int GetHashCode()
        {
            // Combines the same four fields as Equals, in order, so equal holders hash alike; a
            // null name hashes as 0 through the default string comparer.
            var hashCode = 1775047204;
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(FirstName);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(LastName);
            hashCode = hashCode * -1521134295 + BirthDate.GetHashCode();
            hashCode = hashCode * -1521134295 + TicketHolderGender.GetHashCode();
            return hashCode;
        }

        public static bool operator ==(TicketHolder left, TicketHolder right)
        {
            // The default comparer returns true for two nulls, false when just one side is null,
            // and otherwise calls Equals.
            return EqualityComparer<TicketHolder>.Default.Equals(left, right);
        }

        public static bool operator !=(TicketHolder left, TicketHolder right)
        {
            return !(left == right);
        }

        #endregion EqualsAndHashCode
    }
}
