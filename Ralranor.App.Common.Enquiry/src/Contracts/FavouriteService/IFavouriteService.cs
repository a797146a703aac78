using System.Collections.Generic;
using System.Threading.Tasks;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Common.Enquiry.Models;

namespace Ralranor.App.Common.Enquiry.Contracts.FavouriteService
{
    /// <summary>
    /// Favourite storage for one kind of item. The obsolete entry type is kept beside the current
    /// one so older stored favourites can still be read. Current entries must be key value database
    /// entries. Passing an already loaded list to the check avoids reloading favourites from the
    /// database.
    /// </summary>
    public interface IFavouriteService<TBaseModel, TFavouriteModelObsoleteDatabaseEntry, TFavouriteModelDatabaseEntry>
        where TBaseModel : class
        where TFavouriteModelObsoleteDatabaseEntry : BaseFavouriteModel, new()
        where TFavouriteModelDatabaseEntry : BaseFavouriteModel, IKeyValueDatabaseEntry, new()
    {
        /// <summary>
        /// Adds the given item to the favourites.
        /// </summary>
        /// <returns>The result of the operation.</returns>
        /// <param name="item">The item to add.</param>
        Task<FavouriteServiceResult> AddToFavourite(TBaseModel item);

        /// <summary>
        /// Deletes all favourite items.
        /// </summary>
        /// <returns>The result of the operation.</returns>
        Task<FavouriteServiceResult> DeleteAllFavouriteItems();

        /// <summary>
        /// Deletes the given favourite item.
        /// </summary>
        /// <returns>The result of the operation.</returns>
        /// <param name="item">The item to delete.</param>
        Task<FavouriteServiceResult> DeleteFavouriteItem(TFavouriteModelDatabaseEntry item);

        /// <summary>
        /// Checks if the given item is already a favourite.
        /// </summary>
        /// <returns>Whether the item is a favourite and the matching saved entry.</returns>
        /// <param name="item">The item to check.</param>
        /// <param name="savedFavouritesList">Already loaded favourites to check against.</param>
        Task<(bool, TFavouriteModelDatabaseEntry)> CheckIfItemIsAlreadyFavourite(TBaseModel item, List<TFavouriteModelDatabaseEntry> savedFavouritesList = null);

        /// <summary>
        /// Gets the favourite items.
        /// </summary>
        /// <returns>The favourite items.</returns>
        Task<List<TFavouriteModelDatabaseEntry>> GetFavouriteItems();
    }
}
