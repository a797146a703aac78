/*
 * Adds no members to IMyProfileViewModel; it only gives the brand's profile view model its own
 * type.
 */
using Ralranor.App.Common.ViewModels;

namespace Ralranor.App.Norravia.ViewModels
{
    public interface INorraviaMyProfileViewModel : IMyProfileViewModel
    {
    }
}
