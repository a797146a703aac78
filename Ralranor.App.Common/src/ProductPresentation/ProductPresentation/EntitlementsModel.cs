/*
 * Builds the display state of one entitlement slot of a bundle ticket. The constructor picks an
 * image pair for the slot number from an optional configuration, then uses the active flag to
 * choose between the active and the used image and between two colors. Both results are exposed as
 * properties that read and write through the base class's Get and Set.
 */
using Ralranor.App.Common.Models;
using Ralranor.App.Common.Theme;
using Ralranor.App.Core.BaseClasses;
using Ralranor.App.Core.Contracts.UserInterface.Style;

namespace Ralranor.App.Common.ProductPresentation.ProductPresentation
{
    public class EntitlementsModel : MonitoredObject
    {
        /// <summary>
        /// numberOfEntitlement is the one-based slot number. Only 1 to 10 have configured images,
        /// so 0, 11 or any other number keeps the common activation icons, and so does a null
        /// config.
        /// </summary>
        public EntitlementsModel(bool active, int numberOfEntitlement, EntitlementContainerConfig config)
        {
            IImage imageActive = CommonImageRessource.ICON_ACTIVATION;
            IImage imageInactive = CommonImageRessource.ICON_ACTIVATION_INACTIVE;

            if (config != null)
            {
                if (numberOfEntitlement == 1)
                {
                    imageActive = config.BundleTicketImage1Active;
                    imageInactive = config.BundleTicketImage1Used;
                }
                else if (numberOfEntitlement == 2)
                {
                    imageActive = config.BundleTicketImage2Active;
                    imageInactive = config.BundleTicketImage2Used;
                }
                else if (numberOfEntitlement == 3)
                {
                    imageActive = config.BundleTicketImage3Active;
                    imageInactive = config.BundleTicketImage3Used;

                }
                else if (numberOfEntitlement == 4)
                {
                    imageActive = config.BundleTicketImage4Active;
                    imageInactive = config.BundleTicketImage4Used;

                }
                else if (numberOfEntitlement == 5)
                {
                    imageActive = config.BundleTicketImage5Active;
                    imageInactive = config.BundleTicketImage5Used;
                }
                else if (numberOfEntitlement == 6)
                {
                    imageActive = config.BundleTicketImage6Active;
                    imageInactive = config.BundleTicketImage6Used;
                } 
                else if (numberOfEntitlement == 7)
                {
                    imageActive = config.BundleTicketImage7Active;
                    imageInactive = config.BundleTicketImage7Used;
                }
                else if (numberOfEntitlement == 8)
                {
                    imageActive = config.BundleTicketImage8Active;
                    imageInactive = config.BundleTicketImage8Used;
                }
                else if (numberOfEntitlement == 9)
                {
                    imageActive = config.BundleTicketImage9Active;
                    imageInactive = config.BundleTicketImage9Used;
                }
                else if (numberOfEntitlement == 10)
                {
                    imageActive = config.BundleTicketImage10Active;
                    imageInactive = config.BundleTicketImage10Used;
                }
            }

            // An active slot gets the active image and an inactive slot gets the used one. The
            // color follows the same flag but never depends on the config or the slot number; for
            // example, slot 3 with a config and active false gets BundleTicketImage3Used and the
            // inactive color.
            CurrentImage = active ? imageActive : imageInactive;
            CurrentColor = active ? CommonColor.ProductDisplayBundleTicketActivation : CommonColor.ProductDisplayBundleTicketActivationInactive;
        }

        public IImage CurrentImage
        {
            get { return Get<IImage>(); }
            set { Set(value); }
        }

        public IColor CurrentColor
        {
            get { return Get<IColor>(); }
            set { Set(value); }
        }
    }
}
