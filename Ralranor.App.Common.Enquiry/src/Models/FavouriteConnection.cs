/*
 * Stores a saved travel connection as a favourite entry, built on the shared favourite base.
 */
using System;

namespace Ralranor.App.Common.Enquiry.Models
{
    public class FavouriteConnection : BaseFavouriteModel
    {
        public FavouriteConnection() : base()
        {
        }

        /// <summary>
        /// Id is assigned after the base constructor runs, so this Guid is the one kept.
        /// </summary>
        public FavouriteConnection(Guid id) : base()
        {
            Id = id;
        }

        public TravelEnquirySavedConnectionModel Connection { get; set; }
    }
}
