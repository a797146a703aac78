/*
 * View model contract that exposes a ticketing account User as read-only.
 */
using Ralranor.App.Core.Architecture;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Account;

namespace Ralranor.App.Common.AuslagernTicketingModul
{
    public interface IProfileViewModel : IViewModel
    {
        User User { get; }
    }
}
