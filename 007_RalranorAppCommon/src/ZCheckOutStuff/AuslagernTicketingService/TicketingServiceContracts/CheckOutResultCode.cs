namespace Ralranor.App.Common.ZCheckOutStuff.AuslagernTicketingService.TicketingServiceContracts
{
    /// <summary>
    /// Final outcome codes of the guest checkout, covering both login and sign-up.
    /// </summary>
    public enum CheckOutResultCode
    {
        AlreadyLoggedIn,

        LoginSuccessfull,

        LoginFailed,

        AccountAlreadyExisted,

        CheckOutIncomplete,

        UnknownError,

        Aborted,

        NoInternetConnection,
        SignupFailed,

        // The login that follows a pseudonymous sign-up (Settings/RalranorAnonymousSingleCheckOutTypeModel).
        RegistrationSuccessful = LoginSuccessfull,
        RegistrationFailed = LoginFailed
    }
}
