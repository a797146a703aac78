/*
 * Builds the multi-line summary of a single ticket for the shopping cart. Each field whose
 * visibility flag is Visible adds a localized label and its value on a line of its own, in a fixed
 * order. The trailing line break is then stripped, so the text ends on the last shown field.
 */
using Ralranor.App.Common.Extensions;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.Ticketing;
using System;
using System.Collections.Generic;
using System.Text;

namespace Ralranor.App.Dordalio.Utilities
{
    public static class DordalioStringBuilder
    {
        public static string GetShoppingCartSingleTicketInfoString(IAppContext app, SingleTicketModel ticket)
        {
            var sb = new StringBuilder();

            // Hidden fields add nothing, not even an empty line, so a ticket with only start and
            // destination visible yields exactly two lines.
            if (ticket.StartVisibility == VisibilityState.Visible)
                sb.AppendLine(app.GetResString(Text.LBL_PARAMTITLE_FROM) + " " + ticket.Start);

            if (ticket.DestVisibility == VisibilityState.Visible)
                sb.AppendLine(app.GetResString(Text.LBL_PARAMTITLE_TO) + " " + ticket.Dest);

            if (ticket.ViaVisibility == VisibilityState.Visible)
                sb.AppendLine(app.GetResString(Text.LBL_PARAMTITLE_THROUGH) + " " + ticket.Via);

            // From here on, the label and value are joined by a colon and a space, while the three
            // fields above use a single space only.
            if (ticket.PriceLevelVisibility == VisibilityState.Visible)
                sb.AppendLine(app.GetResString(DordalioText.LBL_PARAMTITLE_PL) + ": " + ticket.PriceLevel);

            if (ticket.BeginVisibility == VisibilityState.Visible)
                sb.AppendLine(app.GetResString(DordalioText.LBL_PARAMTITLE_BEGIN) + ": " + ticket.Begin);

            if (ticket.TariffClassVisibility == VisibilityState.Visible)
                sb.AppendLine(app.GetResString(DordalioText.LBL_PARAMTITLE_TC) + ": " + ticket.TariffClass);

            if (ticket.ValidityVisibility == VisibilityState.Visible)
                sb.AppendLine(app.GetResString(DordalioText.LBL_PARAMTITLE_VAL) + ": " + ticket.Validity);

            // Appending Environment.NewLine by hand ends the line the same way AppendLine does, so
            // the trimming below sees one uniform kind of line break.
            if (ticket.PassengerVisibility == VisibilityState.Visible)
                sb.Append(app.GetResString(Text.LBL_PARAMTITLE_PASSENGER) + ": " + ticket.Passenger + Environment.NewLine);

            if (ticket.BirthdateVisibility == VisibilityState.Visible)
                sb.Append(app.GetResString(Text.LBL_DATE_OF_BIRTH) + ": " + ticket.Birthdate + Environment.NewLine);

            if (ticket.GattungVisibility == VisibilityState.Visible)
                sb.Append(app.GetResString(DordalioText.LBL_PARAMTITLE_GATT) + ": " + ticket.Gattung + Environment.NewLine);

            if (ticket.TicketHolderVisibility == VisibilityState.Visible)
                sb.Append(app.GetResString(Text.LBL_PARAMTITLE_TICKETHOLDER) + ": " + ticket.TicketHolder + Environment.NewLine);

            string toReturn = sb.ToString();
            // Example: with start and destination visible, the builder holds two lines that each
            // end in a break, and removing Environment.NewLine.Length characters drops only the
            // last one. With no field visible the string is empty and is returned as it is.
            if (toReturn.EndsWith(Environment.NewLine, StringComparison.Ordinal))
            {
                int removeLength = Environment.NewLine.Length;
                return toReturn.Remove(toReturn.Length - removeLength);
            }

            return toReturn;
        }

    }

}
