/*
 * Manages favourite tickets built from product items: add one, delete one or all, check for an
 * existing match, and list them grouped by ProductGroupType. Write operations report a
 * FavouriteTicketServiceResult.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Module.PurchaseConfiguration;

namespace Ralranor.App.Common.SpecialTickets
{
    public interface IFavouriteTicketsService
    {

        Task<FavouriteTicketServiceResult> AddToFavouriteTicketsAsync(ProductItem productItem);

        Task<FavouriteTicketServiceResult> DeleteAllFavouriteTicketsAsync();

        Task<FavouriteTicketServiceResult> DeleteFavouriteTicketAsync(FavouriteTicket ticket);

        /// <summary>
        /// Returns whether the product is already a favourite together with the matching ticket;
        /// the optional savedFavouritesList parameter defaults to null when omitted.
        /// </summary>
        Task<(bool alreadyExists, FavouriteTicket existingTicket)> CheckIfProductIsAlreadyFavourite(ProductItem productItem, List<Tuple<ProductGroupType, FavouriteTicket>> savedFavouritesList = null);

        Task<List<Tuple<ProductGroupType, FavouriteTicket>>> GetFavouriteTicketsAsync();
    }
}
