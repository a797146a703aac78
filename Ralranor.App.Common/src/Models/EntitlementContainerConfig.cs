/*
 * Supplies the images EntitlementContainer chooses from: for each of ten slots, one image for the
 * active entitlement, one for an already used entitlement and one for a not yet used entitlement.
 * Unset properties stay null, and a container then exposes null for that slot.
 */
using Ralranor.App.Core.Contracts.UserInterface.Style;

namespace Ralranor.App.Common.Models
{
    public class EntitlementContainerConfig
    {
        /// <summary>
        /// For slot 1, EntitlementContainer reads only Active and Used; this NotUsed image has no
        /// effect there.
        /// </summary>
        public IImage BundleTicketImage1Active { get; set; }
        public IImage BundleTicketImage1Used { get; set; }
        public IImage BundleTicketImage1NotUsed { get; set; }

        /// <summary>
        /// Slots 2 to 10 use all three images: Used below the active entitlement, Active at it and
        /// NotUsed above it.
        /// </summary>
        public IImage BundleTicketImage2Active { get; set; }
        public IImage BundleTicketImage2Used { get; set; }
        public IImage BundleTicketImage2NotUsed { get; set; }

        public IImage BundleTicketImage3Active { get; set; }
        public IImage BundleTicketImage3Used { get; set; }
        public IImage BundleTicketImage3NotUsed { get; set; }

        public IImage BundleTicketImage4Active { get; set; }
        public IImage BundleTicketImage4Used { get; set; }
        public IImage BundleTicketImage4NotUsed { get; set; }

        public IImage BundleTicketImage5Active { get; set; }
        public IImage BundleTicketImage5Used { get; set; }
        public IImage BundleTicketImage5NotUsed { get; set; }

        public IImage BundleTicketImage6Active { get; set; }
        public IImage BundleTicketImage6Used { get; set; }
        public IImage BundleTicketImage6NotUsed { get; set; }

        public IImage BundleTicketImage7Active { get; set; }
        public IImage BundleTicketImage7Used { get; set; }
        public IImage BundleTicketImage7NotUsed { get; set; }

        public IImage BundleTicketImage8Active { get; set; }
        public IImage BundleTicketImage8Used { get; set; }
        public IImage BundleTicketImage8NotUsed { get; set; }

        public IImage BundleTicketImage9Active { get; set; }
        public IImage BundleTicketImage9Used { get; set; }
        public IImage BundleTicketImage9NotUsed { get; set; }

        /// <summary>
        /// Slot 10 shows Used only when the active entitlement exceeds 10, which needs an
        /// entitlement number beyond the ten slots.
        /// </summary>
        public IImage BundleTicketImage10Active { get; set; }
        public IImage BundleTicketImage10Used { get; set; }
        public IImage BundleTicketImage10NotUsed { get; set; }
    }
}
