using Ralranor.App.Common.Database.KeyValueEntries;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.Ticketing.ProductService;
using Ralranor.Api.Core.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Ralranor.App.Common.SpecialTickets
{
    /// <summary>
    /// Keeps favourite tickets as one list under a single key-value entry, newest first; every
    /// change reads the whole list, edits it and writes it back.
    /// </summary>
    public class FavouriteTicketService : IFavouriteTicketsService
    {
        private readonly ICoreApp _coreApp;
        private readonly IKeyValueDatabase _keyValueDatabase;
        private readonly IProductService _productService;

        public FavouriteTicketService(ICoreApp coreApp, IKeyValueDatabase keyValueDatabase, IProductService productService)
        {
            _coreApp = coreApp;
            _keyValueDatabase = keyValueDatabase;
            _productService = productService;
        }

        /// <summary>
        ///     Adds the parameter at the top position of the favourite tickets in DB.
        ///     If the product is already a favourite, nothing is added and AlreadyExists is returned.
        /// </summary>
        /// <param name="productItem"></param>
        /// <returns></returns>
        public async Task<FavouriteTicketServiceResult> AddToFavouriteTicketsAsync(ProductItem productItem)
        {
            // A null item cannot be matched or stored, so it is reported as an unknown error
            // rather than thrown.
            if (productItem == null)
                return FavouriteTicketServiceResult.UnknownError;
            // The group type is looked up only to build the in-memory pair; it is never written to
            // storage, and reads look it up again.
            var productGroup = _productService.FindProductGroupType(productItem.ProductGroupId, productItem.TariffId, productItem.TariffVersion);
            var favouriteTicketToAdd = new FavouriteTicket(Guid.NewGuid()) { ProductItem = productItem };

            // get favourite tickets from DB
            var savedFavouriteTickets = await GetFavouriteTicketsAsync();

            // check if exists
            var ticketExistsResult = await CheckIfProductIsAlreadyFavourite(productItem, savedFavouriteTickets);
            // A duplicate leaves storage untouched, so the new Guid is discarded.
            if (ticketExistsResult.Item1)
                return FavouriteTicketServiceResult.AlreadyExists;

            var ticketTupleToSaveInFavourites = new Tuple<ProductGroupType, FavouriteTicket>(productGroup, favouriteTicketToAdd);

            // insert new entry at the top position
            savedFavouriteTickets.Insert(0, ticketTupleToSaveInFavourites);

            // Only the tickets are persisted; group types are rebuilt on every read.
            var newFavouritesList = savedFavouriteTickets.Select((ticket) => ticket.Item2).ToList();

            // save new database list                
            var saveResult = (await _keyValueDatabase.SetValuesAsync(FavouriteTicketsDbKey, newFavouritesList.Select((ft) => FavouriteTicketDatabaseEntry.FromFavouriteTicket(ft)).ToList()));
            // Save returns false on failure rather than throwing, so it maps to ErrorSavingInDb.
            return saveResult ? FavouriteTicketServiceResult.Successfull : FavouriteTicketServiceResult.ErrorSavingInDb;
        }

        /// <summary>
        /// Deletes all Favourite tickets
        /// </summary>
        /// <returns></returns>
        public async Task<FavouriteTicketServiceResult> DeleteAllFavouriteTicketsAsync()
        {
            // Writes an empty list instead of removing the key, so later reads get an empty list.
            var saveResult = await _keyValueDatabase.SetValuesAsync(FavouriteTicketsDbKey, new List<FavouriteTicketDatabaseEntry>());
            return saveResult ? FavouriteTicketServiceResult.Successfull : FavouriteTicketServiceResult.ErrorSavingInDb;
        }

        /// <summary>
        /// Deletes a single Favourite ticket
        /// </summary>
        /// <param name="ticket"></param>
        /// <returns></returns>
        public async Task<FavouriteTicketServiceResult> DeleteFavouriteTicketAsync(FavouriteTicket ticket)
        {
            // prepare variables
            var savedFavouriteTickets = await GetFavouriteTicketsAsync();
            // Matches by Id only, so the caller must pass a ticket obtained from this service, not
            // a fresh instance.
            var oldTuple = savedFavouriteTickets.FirstOrDefault((tuple) => tuple.Item2.Id == ticket.Id);

            // remove
            if (oldTuple == null || !savedFavouriteTickets.Remove(oldTuple))
                return FavouriteTicketServiceResult.UnknownError;

            var newFavouritesList = savedFavouriteTickets.Select((tuple) => tuple.Item2).ToList();

            // save new database list                
            var saveResult = (await _keyValueDatabase.SetValuesAsync(FavouriteTicketsDbKey, newFavouritesList.Select((ft) => FavouriteTicketDatabaseEntry.FromFavouriteTicket(ft)).ToList()));
            return saveResult ? FavouriteTicketServiceResult.Successfull : FavouriteTicketServiceResult.ErrorSavingInDb;
        }

        /// <summary>
        /// This method checks if a Product is marked already as favourite (considering Gattung, product group, and price level. Tariff versions are not taken as a comparison criteria).
        /// If it is marked, the FavouriteTicket version of this ticket will be returned.
        /// This is useful if you need a certain ticket as FavouriteTicket and don't want to search it first in the favourites tickets list.
        /// </summary>
        /// <param name="productItem">The ProductItem to search for in the Favourites</param>
        /// <param name="savedFavourites">Can be left null. If given, lookup entries in the List saved here instead of loading the favourites database again. Otherwise favourites database will be loaded.</param>
        public async Task<(bool, FavouriteTicket)> CheckIfProductIsAlreadyFavourite(ProductItem productItem, List<Tuple<ProductGroupType, FavouriteTicket>> savedFavourites = null)
        {
            // if there is no "savedFavourites" , get it from database
            var savedFavouritesDbEntries = savedFavourites ?? (await GetFavouriteTicketsAsync());

            // Tariff id and version are left out on purpose, so a favourite saved under an older
            // tariff version still counts as the same product.
            var ticket = savedFavouritesDbEntries.FirstOrDefault((ticketTuple) =>
                                            ticketTuple.Item2.ProductItem.GattungId == productItem.GattungId
                                            && ticketTuple.Item2.ProductItem.ProductGroupId == productItem.ProductGroupId
                                            && ticketTuple.Item2.ProductItem.PriceLevelId == productItem.PriceLevelId);
            // When no match is found the result is (false, null).
            return (ticket != null, ticket?.Item2);
        }


        /// <summary>
        /// Returns a list of Tuple<ProductGroupType, FavouriteTicket>. Ticket groups or Zones are not saved in DB but generated by the result from TicketService and assigned to the fitting tickets.
        /// </summary>
        /// <returns></returns>
        public async Task<List<Tuple<ProductGroupType, FavouriteTicket>>> GetFavouriteTicketsAsync()
        {
            // Entries in the obsolete format are read first and win when present; only if none are
            // found is the current entry list read and converted, and a missing key yields an
            // empty list.
            var storedFavourites = (await _keyValueDatabase.GetObsoleteValuesAsync<FavouriteTicket>(FavouriteTicketsDbKey)) ?? (await _keyValueDatabase.GetValuesAsync<FavouriteTicketDatabaseEntry>(FavouriteTicketsDbKey))?.Select((ft) => ft.ToFavouriteTicket(_coreApp)) ?? new List<FavouriteTicket>();
            // Tickets without a ProductItem are dropped here, so an entry that loses its product
            // silently disappears on the next save.
            var savedFavouriteTickets = storedFavourites.Where((x) => x.ProductItem != null).Select((ticket) =>
                    new { ticket, productGroupType = _productService.FindProductGroupType(ticket.ProductItem.ProductGroupId, ticket.ProductItem.TariffId, ticket.ProductItem.TariffVersion) })
                .Select((a) => new Tuple<ProductGroupType, FavouriteTicket>(a.productGroupType, a.ticket)).ToList();
            return savedFavouriteTickets;
        }

        /// <summary>
        /// The key comes from the type name, so renaming FavouriteTicket would orphan data already
        /// stored.
        /// </summary>
        private static readonly string FavouriteTicketsDbKey = typeof(FavouriteTicket).Name;

    }
}
