/*
 * Chooses the fonts for a ticket history item from an IFonts set: either the set passed in or one
 * resolved from the app's services.
 */
using Ralranor.App.Common.Theme;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts.UserInterface.Style;

namespace Ralranor.App.Common.Models
{
    public class TicketHistoryItemFontsModel
    {
        public TicketHistoryItemFontsModel(ICoreApp coreApp, IFonts fonts = null)
        {
            // coreApp is only used when fonts is null, so coreApp may be null whenever fonts is
            // given.
            var loadedFonts = fonts ?? coreApp.GetService<IFonts>();
            HeaderFont = loadedFonts.TicketHistoryItemHeader;
            // Detail and data value share TextSmall, while labels use TextSmallBold.
            DetailFont = loadedFonts.TextSmall;
            DataLabelFont = loadedFonts.TextSmallBold;
            DataValueFont = loadedFonts.TextSmall;
        }

        public IFont HeaderFont { get; set; }
        public IFont DetailFont { get; set; }
        public IFont DataLabelFont { get; set; }
        public IFont DataValueFont { get; set; }
    }
}
