/*
 * Holds one check-in request: the stop, passenger counts, class, optional existing ticket and
 * common options are set together through DoCopy. The other properties have setters but are not
 * set by DoCopy. CheckConsistency is the check a request must pass first.
 */
using System.Collections.Generic;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;

namespace Ralranor.App.PeldaVia.Models
{
    /// <summary>
    /// Check-in request; ProductItem is set during check-in, after CheckConsistency has passed.
    /// </summary>
    public class CiboCheckInData
    {
        public CiboStop Stop { get; set; }

        public int NumberChildren { get; set; }

        public int NumberBikes { get; set; }

        public int NumberAnimals { get; set; }

        public int NumberAdults { get; set; }

        public bool FirstClass { get; set; }

        public CiboCheckInDataExistingTicket ExistingTicket { get; set; }

        public List<CiboCommonOption> CommonOptions { get; set; }

        /// <summary>
        /// Internal, so code outside this assembly creates instances through DoCopy.
        /// </summary>
        internal CiboCheckInData() { }

        /// <summary>
        /// The parameter order differs from the property order (adults first, bikes last), so
        /// callers must follow this signature; an omitted ticket or option list stays null.
        /// </summary>
        public static CiboCheckInData DoCopy(CiboStop stop, int numAdults, int numChildren, int numAnimals, int numBikes, bool firstClass, CiboCheckInDataExistingTicket existingTicket = null, List<CiboCommonOption> commonOptions = null)
        {
            return new CiboCheckInData
            {
                Stop = stop, 
                NumberAdults = numAdults, 
                NumberChildren = numChildren,
                NumberAnimals = numAnimals,
                NumberBikes = numBikes,
                FirstClass = firstClass,
                ExistingTicket = existingTicket,
                CommonOptions = commonOptions
            };
        }

        public Module.VasWebApi.Models.Shop.VasWebApiPayMethod PayMethod { get; set; }

        public ProductItem ProductItem { get; set; }

        public List<PassengerModel> Passengers { get; set; }

        public long? OrderNumber { get; set; }

        /// <summary>
        /// Needs a stop with a name and a global id, and at least one adult; children, bikes and
        /// animals may be zero.
        /// </summary>
        public bool CheckConsistency()
        {
            // Short-circuits, so Stop.CheckConsistency is never called on a null stop; a group
            // with zero adults fails.
            return Stop != null && Stop.CheckConsistency() && NumberAdults >= 1;
        }
    }
}
