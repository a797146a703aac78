using Newtonsoft.Json;
using Ralranor.App.Common.Enquiry.Common.Enums;
using Ralranor.App.Common.Enquiry.Extensions;
using Ralranor.App.Common.Enquiry.Models;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Ralranor.App.Common.Enquiry.Contracts.FavouriteService
{
    public interface IFavouriteService<TBaseModel, TFavouriteModel> where TBaseModel : class
                                                                    where TFavouriteModel : BaseFavouriteModel
    {
        Task<FavouriteServiceResult> AddToFavourite(TBaseModel item);

        Task<FavouriteServiceResult> DeleteAllFavouriteItems();

        Task<FavouriteServiceResult> DeleteFavouriteItem(TFavouriteModel item);

        /// <summary>
        /// Checks if the specific item is already favourite
        /// </summary>
        /// <param name="item">The item to be checked</param>
        /// <param name="savedFavouritesList">Can Be <see langword="null"/>. If provided the db will not be inquired to get the saved items</param>
        /// <returns></returns>
        Task<(bool isAlreadyFavourite, TFavouriteModel favourite)> CheckIfItemIsAlreadyFavourite(TBaseModel item, List<TFavouriteModel> savedFavouritesList = null);

        /// <summary>
        /// Gets the current favourite items
        /// Applies the <see cref="GetFavouriteItemsPredicate"/> on evey item
        /// </summary>
        /// <returns></returns>
        Task<List<TFavouriteModel>> GetFavouriteItems();
    }

    public abstract class BaseFavouriteService<TBaseModel, TFavouriteModel> : IFavouriteService<TBaseModel, TFavouriteModel>
                                                                        where TBaseModel : class
                                                                        where TFavouriteModel : BaseFavouriteModel, new()
    {
        public abstract string DbKey { get; }

        /// <summary>
        /// Here the derrived class should check if the <paramref name="itemCurrentIteration"/> should be
        /// in the Favorites
        /// </summary>
        /// <param name="itemToCheck">The item to check if already favourite</param>
        /// <param name="itemCurrentIteration">A favourite item to enumerate</param>
        /// <returns></returns>
        public abstract bool IsAlreadyFavouritePredicate(TBaseModel itemToCheck, TFavouriteModel itemCurrentIteration);

        public abstract TFavouriteModel CreateInstance(TBaseModel item);

        public abstract bool GetFavouriteItemsPredicate(TFavouriteModel item);

        protected IAppContext App { get; }

        protected IKeyValueDatabase KeyValueDataBase { get; }

        public BaseFavouriteService(IAppContext app)
        {
            App = app;
            // The database is resolved once here and reused by every operation.
            this.KeyValueDataBase = app.Resolve<IKeyValueDatabase>();
        }

        /// <summary>
        /// A null item returns UnknownError instead of throwing. CreateInstance runs before the
        /// duplicate check, so it is called even when AddToFavourite returns AlreadyExists.
        /// </summary>
        public async Task<FavouriteServiceResult> AddToFavourite(TBaseModel item)
        {
            if (item == null)
            {
                return FavouriteServiceResult.UnknownError;
            }

            // First create a new Favourite Object
            var favouriteStationMonitorToAdd = CreateInstance(item);

            // Get saved favoruite items from db
            var savedFavouriteTickets = await GetFavouriteItems();

            // Now check if item is alredy in the Favorite List
            var checkIfAlreadtFav = await CheckIfItemIsAlreadyFavourite(item, savedFavouriteTickets);

            // The duplicate check covers only entries that pass GetFavouriteItemsPredicate, so an
            // item matching a filtered-out entry is added again.
            if (checkIfAlreadtFav.isAlreadyFavourite)
            {
                return FavouriteServiceResult.AlreadyExists;
            }

            // Since item is not already favourite insert then new items into the List
            savedFavouriteTickets.Insert(0, favouriteStationMonitorToAdd);

            // And save the List again to DB
            return await KeyValueDataBase.SetValuesAsync(DbKey, savedFavouriteTickets)
                                         ? FavouriteServiceResult.Success
                                         : FavouriteServiceResult.DbCommitFailed;
        }

        /// <summary>
        /// Passing the already loaded list avoids a second database read. The first match wins, so
        /// if several entries match, the one nearest the front is returned.
        /// </summary>
        public async Task<(bool isAlreadyFavourite, TFavouriteModel favourite)> CheckIfItemIsAlreadyFavourite(TBaseModel item,
                                                                                                        List<TFavouriteModel> savedFavouritesList = null)
        {
            savedFavouritesList = savedFavouritesList ?? await GetFavouriteItems();

            var favoriteItem = savedFavouritesList.FirstOrDefault(i => IsAlreadyFavouritePredicate(item, i));

            return (favoriteItem != null, favoriteItem);
        }

        /// <summary>
        /// An empty list is stored under DbKey rather than removing the key, so later reads return
        /// no items.
        /// </summary>
        public async Task<FavouriteServiceResult> DeleteAllFavouriteItems()
        {
            return await KeyValueDataBase.SetValueAsync(DbKey, new List<TFavouriteModel>())
                                    ? FavouriteServiceResult.Success
                                    : FavouriteServiceResult.DbCommitFailed;
        }

        /// <summary>
        /// Entries are matched by Id, not by reference, so a copy of a stored favourite also works.
        /// An Id that is not among the valid entries returns UnknownError and nothing is written.
        /// </summary>
        public async Task<FavouriteServiceResult> DeleteFavouriteItem(TFavouriteModel item)
        {
            var favourites = await GetFavouriteItems();

            var itemToRemove = favourites.FirstOrDefault(fav => fav.Id == item.Id);
            if (itemToRemove == null || !favourites.Remove(itemToRemove))
                return FavouriteServiceResult.UnknownError;

            // The filtered list is written back, so a single delete also prunes every entry that
            // no longer passes GetFavouriteItemsPredicate.
            return await KeyValueDataBase.SetValuesAsync(DbKey, favourites)
                                    ? FavouriteServiceResult.Success
                                    : FavouriteServiceResult.DbCommitFailed;
        }

        /// <summary>
        /// A missing key yields null, which becomes an empty list, so callers never get null and
        /// can add to or search the result directly. Entries failing GetFavouriteItemsPredicate are
        /// dropped here, so every write built from this list also removes them from storage.
        /// </summary>
        public async Task<List<TFavouriteModel>> GetFavouriteItems()
        {
            // Get the items from the database
            var savedFavouriteTickets = await KeyValueDataBase.GetValuesAsync<TFavouriteModel>(DbKey) ?? new List<TFavouriteModel>();

            // Now ignore the ones that are invalid (e.g. should be expired)
            return savedFavouriteTickets.Where(GetFavouriteItemsPredicate).ToList();
        }
    }
}
