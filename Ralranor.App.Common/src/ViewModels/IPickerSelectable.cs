/*
 * Contract for a pickable entry: its display string, UI test automation id and a settable
 * selection flag.
 */
namespace Ralranor.App.Common.ViewModels
{
    using static Ralranor.App.UITest.Shared.UITestAutomation;

    public interface IPickerSelectable
    {
        string VisibleString { get; }

        Id TestAutomationId { get; }

        bool IsSelected { get; set; }
    }
}
