/*
 * Holds the start and destination images for a subscription display and has no logic.
 */
using Ralranor.App.Common.Theme;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;

namespace Ralranor.App.Common.Enquiry.ViewModels
{
    public class SubscriptionDisplayConfig
    {
        public IImage StartImage { get; set; } 
        public IImage DestinationImage { get; set; }
    }
}
