/*
 * Status of an entitlement's ticket; Unknown, 0, is the enum's default value.
 */
namespace Ralranor.App.Module.Ticketing.Contracts.Orders
{
   public enum TicketStatus
   {
       Unknown=0,
       Created=1,
       Acknowledged=2,
       Requested=3,
       Modified=4,
       Revoked=5,
       Deleted=6,
       Blocked=7
    }
}
