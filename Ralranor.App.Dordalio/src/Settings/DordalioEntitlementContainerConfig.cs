/*
 * Fills the bundle-ticket image settings inherited from EntitlementContainerConfig with Dordalio
 * theme images. All the work is done in the constructor, which sets thirty properties: for each of
 * ten slots an active, a used and a not-used image, each taken from the DordalioImageRessource
 * constant with the matching slot number and state. Nothing is computed or checked, so every new
 * instance starts with the same thirty values.
 */
using Ralranor.App.Common.Models;
using Ralranor.App.Dordalio.Theme;

namespace Ralranor.App.Dordalio.Settings
{
    /// <summary>
    /// Gives bundle ticket slots one to ten their own Dordalio images for the active, used and
    /// not-used states.
    /// </summary>
    public class DordalioEntitlementContainerConfig : EntitlementContainerConfig
    {
        /// <summary>
        /// Slot numbers and states pair one to one: property BundleTicketImageNState receives
        /// ICON_TICKET_N_STATE. Adding or renumbering a slot means changing the property and the
        /// constant name together, or one slot would show another slot's picture.
        /// </summary>
        public DordalioEntitlementContainerConfig()
        {
            // For example, slot 1's active, used and not-used states take ICON_TICKET_1_ACTIVE,
            // ICON_TICKET_1_USED and ICON_TICKET_1_NOT_USED, and each later block repeats this
            // pattern.
            this.BundleTicketImage1Active = DordalioImageRessource.ICON_TICKET_1_ACTIVE;
            this.BundleTicketImage1Used = DordalioImageRessource.ICON_TICKET_1_USED;
            this.BundleTicketImage1NotUsed = DordalioImageRessource.ICON_TICKET_1_NOT_USED;

            this.BundleTicketImage2Active = DordalioImageRessource.ICON_TICKET_2_ACTIVE;
            this.BundleTicketImage2Used = DordalioImageRessource.ICON_TICKET_2_USED;
            this.BundleTicketImage2NotUsed = DordalioImageRessource.ICON_TICKET_2_NOT_USED;

            this.BundleTicketImage3Active = DordalioImageRessource.ICON_TICKET_3_ACTIVE;
            this.BundleTicketImage3Used = DordalioImageRessource.ICON_TICKET_3_USED;
            this.BundleTicketImage3NotUsed = DordalioImageRessource.ICON_TICKET_3_NOT_USED;

            this.BundleTicketImage4Active = DordalioImageRessource.ICON_TICKET_4_ACTIVE;
            this.BundleTicketImage4Used = DordalioImageRessource.ICON_TICKET_4_USED;
            this.BundleTicketImage4NotUsed = DordalioImageRessource.ICON_TICKET_4_NOT_USED;

            this.BundleTicketImage5Active = DordalioImageRessource.ICON_TICKET_5_ACTIVE;
            this.BundleTicketImage5Used = DordalioImageRessource.ICON_TICKET_5_USED;
            this.BundleTicketImage5NotUsed = DordalioImageRessource.ICON_TICKET_5_NOT_USED;

            this.BundleTicketImage6Active = DordalioImageRessource.ICON_TICKET_6_ACTIVE;
            this.BundleTicketImage6Used = DordalioImageRessource.ICON_TICKET_6_USED;
            this.BundleTicketImage6NotUsed = DordalioImageRessource.ICON_TICKET_6_NOT_USED;

            this.BundleTicketImage7Active = DordalioImageRessource.ICON_TICKET_7_ACTIVE;
            this.BundleTicketImage7Used = DordalioImageRessource.ICON_TICKET_7_USED;
            this.BundleTicketImage7NotUsed = DordalioImageRessource.ICON_TICKET_7_NOT_USED;

            this.BundleTicketImage8Active = DordalioImageRessource.ICON_TICKET_8_ACTIVE;
            this.BundleTicketImage8Used = DordalioImageRessource.ICON_TICKET_8_USED;
            this.BundleTicketImage8NotUsed = DordalioImageRessource.ICON_TICKET_8_NOT_USED;

            this.BundleTicketImage9Active = DordalioImageRessource.ICON_TICKET_9_ACTIVE;
            this.BundleTicketImage9Used = DordalioImageRessource.ICON_TICKET_9_USED;
            this.BundleTicketImage9NotUsed = DordalioImageRessource.ICON_TICKET_9_NOT_USED;

            // Slot 10 is the highest slot this constructor assigns.
            this.BundleTicketImage10Active = DordalioImageRessource.ICON_TICKET_10_ACTIVE;
            this.BundleTicketImage10Used = DordalioImageRessource.ICON_TICKET_10_USED;
            this.BundleTicketImage10NotUsed = DordalioImageRessource.ICON_TICKET_10_NOT_USED;
        }
    }
}
