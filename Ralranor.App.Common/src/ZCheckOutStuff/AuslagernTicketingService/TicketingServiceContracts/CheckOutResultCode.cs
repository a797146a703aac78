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
        RegistrationFailed = LoginFailed,
        // Names the Norravia brand's account check-out sets; aliases share the value of the member they name.
        Ok = LoginSuccessfull,
        SignUpRequired = CheckOutIncomplete,
        VerificationRequired = CheckOutIncomplete,
        // Names the Dordalio check-out types set: a finished or already done login goes on, an aborted one stops.
        Succeeded = LoginSuccessfull, CheckedOut = LoginSuccessfull, LoginAbortion = Aborted, LoginTypeChanged = LoginFailed
    }
}
