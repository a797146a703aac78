/*
 * Contract for view models that supply the NavigationBarModel their navigation bar shows.
 */
namespace Ralranor.App.Common.ViewModels
{
    using Ralranor.App.Common.Models;

    public interface INavigationBarViewModel
    {
        NavigationBarModel NavigationBarModel { get; }
    }
}
