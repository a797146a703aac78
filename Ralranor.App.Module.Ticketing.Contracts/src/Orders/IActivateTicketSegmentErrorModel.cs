/*
 * Result of activating ticket segments: the error and successful activations, as a string.
 */
namespace Ralranor.App.Module.Ticketing.Contracts.Orders
{
    public interface IActivateTicketSegmentErrorModel
    {
        ActivateTicketSegmentError Error { get; }

        string SuccesfulActivations { get; }
    }
}
