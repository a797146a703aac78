/*
 * Parameters for a top-up: the pay method to use, settable.
 */
namespace Ralranor.App.Module.Ticketing.Contracts.Payment
{
    public interface ITopUpParameters
    {
        IPayMethod PayMethod { get; set; }
    }
}
