/*
 * Describes a selectable transport company by type, display name, logo, name color and a UI test
 * automation id. Type is fixed once constructed; the other values can be reassigned.
 */
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Dordalio.Theme;
using Ralranor.App.UITest.Shared;

namespace Ralranor.App.Dordalio.Models
{
    public class TransportationCompanyModel
    {
        public TransportationCompanyModel(TransportationCompanyType type, string name, IImage logo, UITestAutomation.Id testAutomationId)
        {
            Type = type;
            Name = name;
            Logo = logo;
            // The id is stored as text through an explicit cast on UITestAutomation.Id.
            TestAutomationId = (string)testAutomationId;
        }
        
        public TransportationCompanyType Type { get; }
        public string Name { get; set; }
        public IImage Logo { get; set; }
        public IColor NameColor { get; set; } = DordalioColor.TransportationCompanyName;
        public string TestAutomationId {get; set;}
    }
}
