namespace Ralranor.App.Module.Ticketing.Contracts.Payment
{
    /// <summary>
    /// Currently without content, always return EmptySuccessContract.The redirect URLs are sent as POST request parameters to XACT at this time.
    /// This endpoint just servers for generating the AuthenticationContract which is needed for calling the XACT registration creation site.
    /// </summary>
    public class CreditCardRegistrationRedirect
    {
    }
}
