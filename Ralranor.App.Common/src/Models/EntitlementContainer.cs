/*
 * Turns a maximum entitlement count and the currently active entitlement number into ten fixed
 * image slots. The constructor stores the config and runs SetupImages once. SetupImages sets each
 * slot's visibility from the maximum and picks the slot's image from the config by comparing the
 * slot number with the active entitlement. All results are exposed through read-only properties.
 */
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Utilities;

namespace Ralranor.App.Common.Models
{
    /// <summary>
    /// Holds a fixed maximum of ten slots; counts above ten show only the first ten.
    /// </summary>
    public class EntitlementContainer
    {
        public EntitlementContainer(EntitlementContainerConfig config, int maxEntitlements,
            int currentlyActiveEntitlement)
        {
            // Must be stored before SetupImages runs, because every image choice there reads from
            // _config.
            _config = config;
            SetupImages(maxEntitlements, currentlyActiveEntitlement);
        }

        /// <summary>
        /// Visibility and image are computed independently: a hidden slot still gets an image
        /// assigned.
        /// </summary>
        private void SetupImages(int maxEntitlements, int currentlyActiveEntitlement)
        {
            // Slot n is Visible when maxEntitlements is at least n and Gone otherwise. For
            // example, with max 3 slots 1–3 are Visible and 4–10 are Gone, and with max 0 or less
            // every slot is Gone.
            BundleTicketImage1Visibility =
                maxEntitlements >= 1 ? VisibilityState.Visible : VisibilityState.Gone;

            BundleTicketImage2Visibility = maxEntitlements >= 2 ? VisibilityState.Visible : VisibilityState.Gone;

            BundleTicketImage3Visibility = maxEntitlements >= 3 ? VisibilityState.Visible : VisibilityState.Gone;

            BundleTicketImage4Visibility = maxEntitlements >= 4 ? VisibilityState.Visible : VisibilityState.Gone;

            BundleTicketImage5Visibility = maxEntitlements >= 5 ? VisibilityState.Visible : VisibilityState.Gone;

            BundleTicketImage6Visibility = maxEntitlements >= 6 ? VisibilityState.Visible : VisibilityState.Gone;

            BundleTicketImage7Visibility = maxEntitlements >= 7 ? VisibilityState.Visible : VisibilityState.Gone;

            BundleTicketImage8Visibility = maxEntitlements >= 8 ? VisibilityState.Visible : VisibilityState.Gone;

            BundleTicketImage9Visibility = maxEntitlements >= 9 ? VisibilityState.Visible : VisibilityState.Gone;

            BundleTicketImage10Visibility =
                maxEntitlements >= 10 ? VisibilityState.Visible : VisibilityState.Gone;

            // Slot 1 has only two outcomes: Active when the active entitlement is 1, otherwise
            // Used, even when the value is 0 or negative. The slot-1 NotUsed image is never read.
            BundleTicketImage1 = currentlyActiveEntitlement == 1
                ? _config.BundleTicketImage1Active
                : _config.BundleTicketImage1Used;

            // Slots 2–10 each have three outcomes: Used when the active entitlement is past the
            // slot, Active when it equals the slot, and NotUsed when it is before it. For example,
            // with active 4, slots 1–3 are Used, 4 is Active and 5–10 are NotUsed.
            BundleTicketImage2 =
                currentlyActiveEntitlement > 2 ? _config.BundleTicketImage2Used :
                currentlyActiveEntitlement == 2 ? _config.BundleTicketImage2Active :
                _config.BundleTicketImage2NotUsed;

            BundleTicketImage3 =
                currentlyActiveEntitlement > 3 ? _config.BundleTicketImage3Used :
                currentlyActiveEntitlement == 3 ? _config.BundleTicketImage3Active :
                _config.BundleTicketImage3NotUsed;

            BundleTicketImage4 =
                currentlyActiveEntitlement > 4 ? _config.BundleTicketImage4Used:
                currentlyActiveEntitlement == 4 ? _config.BundleTicketImage4Active :
                _config.BundleTicketImage4NotUsed;

            BundleTicketImage5 =
                currentlyActiveEntitlement > 5 ? _config.BundleTicketImage5Used :
                    currentlyActiveEntitlement == 5 ? _config.BundleTicketImage5Active :
                    _config.BundleTicketImage5NotUsed;

            BundleTicketImage6 =
                currentlyActiveEntitlement > 6 ? _config.BundleTicketImage6Used :
                    currentlyActiveEntitlement == 6 ? _config.BundleTicketImage6Active :
                    _config.BundleTicketImage6NotUsed;

            BundleTicketImage7 =
                currentlyActiveEntitlement > 7 ? _config.BundleTicketImage7Used :
                    currentlyActiveEntitlement == 7 ? _config.BundleTicketImage7Active :
                    _config.BundleTicketImage7NotUsed;

            BundleTicketImage8 =
                currentlyActiveEntitlement > 8 ? _config.BundleTicketImage8Used :
                    currentlyActiveEntitlement == 8 ? _config.BundleTicketImage8Active :
                    _config.BundleTicketImage8NotUsed;

            BundleTicketImage9 =
                currentlyActiveEntitlement > 9 ? _config.BundleTicketImage9Used :
                    currentlyActiveEntitlement == 9 ? _config.BundleTicketImage9Active :
                    _config.BundleTicketImage9NotUsed;

            // Slot 10 can be Used only when the active entitlement is above 10.
            BundleTicketImage10 =
                currentlyActiveEntitlement > 10 ? _config.BundleTicketImage10Used :
                    currentlyActiveEntitlement == 10 ? _config.BundleTicketImage10Active :
                    _config.BundleTicketImage10NotUsed;
        }

        /// <summary>
        /// All setters are private and assigned only during construction, so a changed entitlement
        /// needs a new container.
        /// </summary>
        public IImage BundleTicketImage1 { get; private set; }
        public IImage BundleTicketImage2 { get; private set; }
        public IImage BundleTicketImage3 { get; private set; }
        public IImage BundleTicketImage4 { get; private set; }
        public IImage BundleTicketImage5 { get; private set; }
        public IImage BundleTicketImage6 { get; private set; }
        public IImage BundleTicketImage7 { get; private set; }
        public IImage BundleTicketImage8 { get; private set; }
        public IImage BundleTicketImage9 { get; private set; }
        public IImage BundleTicketImage10 { get; private set; }
        public VisibilityState BundleTicketImage1Visibility { get; private set; }
        public VisibilityState BundleTicketImage2Visibility { get; private set; }
        public VisibilityState BundleTicketImage3Visibility { get; private set; }
        public VisibilityState BundleTicketImage4Visibility { get; private set; }
        public VisibilityState BundleTicketImage5Visibility { get; private set; }
        public VisibilityState BundleTicketImage6Visibility { get; private set; }
        public VisibilityState BundleTicketImage7Visibility { get; private set; }
        public VisibilityState BundleTicketImage8Visibility { get; private set; }
        public VisibilityState BundleTicketImage9Visibility { get; private set; }
        public VisibilityState BundleTicketImage10Visibility { get; private set; }
        /// <summary>
        /// Kept as a field only so SetupImages can read it; it is not reread after construction.
        /// </summary>
        readonly EntitlementContainerConfig _config;
    }
}
