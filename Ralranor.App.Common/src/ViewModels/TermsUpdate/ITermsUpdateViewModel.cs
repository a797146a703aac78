/*
 * Exposes the terms switch, the privacy text item and whether the user's acceptance was saved.
 */
using Ralranor.App.Core.Menus;
namespace Ralranor.App.Common.ViewModels.TermsUpdate
{
    public interface ITermsUpdateViewModel : IMenuViewModel
    {
        SwitchItem TermsSwitch { get; }
        TextItem DataProtectionText { get; }

        bool AcceptanceState { get; }
    }
}
