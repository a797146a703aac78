/*
 * Presents a stored ticket holder as a styled menu entry. Its colours come from the given model or
 * the default, and an activation flag is kept through the base class's Get and Set. The holder's
 * name and formatted birth date are exposed for display.
 */
using System;
using Ralranor.App.Common.Models;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Core.Menus;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.Ticketing.ProductParameter.TicketHolder;

namespace Ralranor.App.Common.MenuItems
{
    public class TicketHolderMenuItem : MenuItem, IStyledMenuItem<TicketHolderItemColorsModel>
    {
        private readonly ICoreApp _coreApp;
        private const string BirthDateFormat = @"dd.MM.yyyy";
            
        public TicketHolderItemColorsModel Colors { get; set; }

        public TicketHolderMenuItem(ICoreApp coreApp, TicketHolder ticketHolder, TicketHolderItemColorsModel colors = null)
        {
            _coreApp = coreApp;
            TicketHolder = ticketHolder;
            // Without a colour model, TicketHolderItemColorsModel.DEFAULT is used, so the three
            // colour properties below read from it.
            this.Colors = colors ?? TicketHolderItemColorsModel.DEFAULT;
        }

        public IColor BackgroundColor => Colors.BackgroundColor;

        public IColor HeaderColor => Colors.HeaderColor;

        public IColor DetailColor => Colors.DetailColor;

        public TicketHolder TicketHolder { get; }

        public bool IsActivatedTicketHolder
        {
            get => Get<bool>();
            set => Set(value);
        }

        /// <summary>
        /// A null holder, or null name parts, still gives a string, at least the single space
        /// between the two names.
        /// </summary>
        public string FullName => TicketHolder?.FirstName + " " + TicketHolder?.LastName;

        public string BirthDate
        {
            get
            {
                var dateValue = TicketHolder?.BirthDate;
                // A null holder, a null birth date or DateTime.MinValue gives an empty string.
                // Otherwise the resource service is fetched on each read and the date is formatted
                // as day.month.year after the label.
                if (dateValue != null && dateValue.Value != DateTime.MinValue)
                {
                    var birthDateText =
                        _coreApp.GetService<IResourcesCacheService>().GetResString(Text.BORN) + " " +
                        dateValue.Value.ToString(BirthDateFormat);
                    return birthDateText;
                }

                return "";
            }
        }
    }
}
