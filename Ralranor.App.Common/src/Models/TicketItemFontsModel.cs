/*
 * Selects the twelve fonts used to render a ticket item. It takes them from the IFonts set passed
 * in, or else from one resolved through the app's services, and copies each into a settable
 * property.
 */
using Ralranor.App.Common.Theme;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts.UserInterface.Style;

namespace Ralranor.App.Common.Models
{
    public class TicketItemFontsModel
    {
        public TicketItemFontsModel(ICoreApp coreApp, IFonts fonts = null)
        {
            // coreApp is only consulted when fonts is null, so passing fonts lets the model be
            // built without a service lookup.
            var loadedFonts = fonts ?? coreApp.GetService<IFonts>();
            // The mapping is one to one by name. The fonts are read once here, so if an IFonts
            // member is reassigned later, this model keeps the font it read.
            HeaderFont = loadedFonts.TicketItemHeader;
            ValidSinceFont = loadedFonts.TicketItemValidSince;
            PurchaseDateFont = loadedFonts.TicketItemPurchaseDate;
            FromDescriptionFont = loadedFonts.TicketItemFromDescription;
            FromFont = loadedFonts.TicketItemFrom;
            ToDescriptionFont = loadedFonts.TicketItemToDescription;
            ToFont = loadedFonts.TicketItemTo;
            ViaDescriptionFont = loadedFonts.TicketItemViaDescription;
            ViaFont = loadedFonts.TicketItemVia;
            SpatialValidityFont = loadedFonts.TicketItemSpatialValidity;
            ValidFromFont = loadedFonts.TicketItemValidFrom;
            ValidUntilFont = loadedFonts.TicketItemValidUntil;
        }

        /// <summary>
        /// The setters let a caller override single fonts after construction without changing the
        /// IFonts set.
        /// </summary>
        public IFont HeaderFont { get; set; }
        public IFont ValidSinceFont { get; set; }
        public IFont PurchaseDateFont { get; set; }
        public IFont FromDescriptionFont { get; set; }
        public IFont FromFont { get; set; }
        public IFont ToDescriptionFont { get; set; }
        public IFont ToFont { get; set; }
        public IFont ViaDescriptionFont { get; set; }
        public IFont ViaFont { get; set; }
        public IFont SpatialValidityFont { get; set; }
        public IFont ValidFromFont { get; set; }
        public IFont ValidUntilFont { get; set; }
    }
}
