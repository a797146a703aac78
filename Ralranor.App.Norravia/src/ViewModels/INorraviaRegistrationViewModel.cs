/*
 * Adds no members to IRegistrationViewModel; it only gives the brand's registration view model its
 * own type.
 */
using Ralranor.App.Common.ViewModels.Settings;

namespace Ralranor.App.Norravia.ViewModels
{
    public interface INorraviaRegistrationViewModel : IRegistrationViewModel
    {
    }
}
