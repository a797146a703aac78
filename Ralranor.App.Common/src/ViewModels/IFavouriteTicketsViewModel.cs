/*
 * Contract for a menu screen that lists favourite tickets, each paired with its product group
 * type. It supplies labels, an indicator image and descriptions for display, and a command for
 * selecting an entry.
 */
namespace Ralranor.App.Common.ViewModels
{
    using System;
    using Ralranor.Api.Core.Contracts;
    using Ralranor.App.Common.SpecialTickets;
    using Ralranor.App.Core.Contracts;
    using Ralranor.App.Core.Contracts.UserInterface.Style;
    using Ralranor.App.Core.Menus;

    public interface IFavouriteTicketsViewModel : IMenuViewModel
    {
        IColor IndicatorImageColor { get; }

        IImage IndicatorImage { get; }

        string ValidityDescription { get; }

        string TariffClassDescription { get; }

        ITextResource FromLabel { get; }

        ITextResource ViaLabel { get; }

        ITextResource ToLabel { get; }

        /// <summary>
        /// A plain List rather than an observable one; the setter replaces the whole list of
        /// ProductGroupType and FavouriteTicket pairs.
        /// </summary>
        System.Collections.Generic.List<Tuple<Module.PurchaseConfiguration.ProductGroupType, FavouriteTicket>> FavouriteTicketsList { get; set; }

        ICommand SelectItemCommand { get; }
    }
}
