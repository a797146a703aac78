/*
 * Wraps a typed location for display. The constructor resolves its icon once by asking the app's
 * type converter to map the location's type to an image, and assigns the shared
 * single-visible-point test automation id. The location must not be null, since its type is read
 * immediately.
 */
namespace Ralranor.App.Common.Enquiry.Models
{
    using System;
    using Ralranor.App.Core.Architecture;
    using Ralranor.App.Core.Contracts;
    using Ralranor.App.Core.Contracts.UserInterface.Style;
    using Ralranor.App.Core.Utilities;
    using Ralranor.App.Module.Ticketing;
    using Ralranor.App.UITest.Shared;
    using Ralranor.TravelEnquiry.Definitions;
    using Ralranor.TravelEnquiry.Models;

    public class TypedLocationDataModel
    {
        public TypedLocationDataModel(ICoreApp coreApp, TypedLocation location)
        {
            Location = location;
            LocationImage = (IImage)coreApp.GetService<ITypeConverter>()
                .ConvertType(typeof(TypedLocationTypeEnum), typeof(IImage), Location.Type);
            TestAutomationId = UITestAutomation.EnquirySearchView.SingleVisiblePointTestAutomationId;
        }

        public TypedLocation Location { get; }

        public IImage LocationImage { get; }

        public string TestAutomationId { get; set; }
    }
}
