/*
 * One entry of a drop-down list: it pairs the underlying item with its display text and test
 * automation id, which are fixed at construction, while text color and selection state stay
 * settable.
 */
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.UITest.Shared;

namespace Ralranor.App.Common.ViewModels
{
    public class SingleDropDownSelectionModel : IPickerSelectable
    {
        public object Item { get; }
        public UITestAutomation.Id TestAutomationId { get; }
        public string VisibleString { get; }
        public IColor TextColor { get; set; }
        public bool IsSelected { get; set; }

        public SingleDropDownSelectionModel(object item, string text, UITestAutomation.Id testAutomationId)
        {
            Item = item;
            VisibleString = text;
            TestAutomationId = testAutomationId;
        }
    }
}
