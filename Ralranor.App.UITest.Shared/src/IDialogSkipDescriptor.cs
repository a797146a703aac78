/*
 * Pairs a settable dialog automation id with a read-only action id.
 */
namespace Ralranor.App.UITest.Shared
{
    public interface IDialogSkipDescriptor
    {
        UITestAutomation.Id DialogId { get; set; }
        UITestAutomation.Id ActionId { get; }
    }
}
