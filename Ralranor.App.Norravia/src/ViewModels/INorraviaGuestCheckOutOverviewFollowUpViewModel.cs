using Ralranor.App.Core.Menus;

namespace Ralranor.App.Norravia.ViewModels
{
    public interface INorraviaGuestCheckOutOverviewFollowUpViewModel : IMenuViewModel
    {
        /// <summary>
        /// The traveller's answer on this step: true when an account already exists.
        /// </summary>
        bool AccountExists { get; set; }
    }
}
