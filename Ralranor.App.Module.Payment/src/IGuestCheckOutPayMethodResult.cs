/*
 * Outcome of starting a guest checkout: an error code plus the registration info.
 */
namespace Ralranor.App.Module.Payment
{
    public interface IGuestCheckOutPayMethodResult
    {
        GuestCheckOutError Error { get; }

        IGuestCheckoutRegisterPayMethodInfo RegisterPayMethodInfo { get; }
    }
}
