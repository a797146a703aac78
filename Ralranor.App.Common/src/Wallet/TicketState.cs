/*
 * Names five ticket states; Active is 0, so an unset TicketState reads as Active.
 */
namespace Ralranor.App.Common.Wallet
{
    public enum TicketState
    {
        Active,

        PreActive,

        ExpiredButVisible,

        FutureTicket,

        Expired
    }
}
