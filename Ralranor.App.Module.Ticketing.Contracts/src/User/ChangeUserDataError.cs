namespace Ralranor.App.Module.Ticketing.Contracts.User
{
    /// <summary>
    /// InvariantDataChangeRequested means a field that may not change was part of the request.
    /// </summary>
    public enum ChangeUserDataError
    {
        NoError = 0,
        MissingData = 1,
        InvalidData = 2,
        InvariantDataChangeRequested = 3,
        FirstNameTooShort = 4,
        LastNameTooShort = 5,
        InvalidFirstName = 6,
        InvalidLastName = 7,
        EmailAlreadyTaken, Unknown,
        // Names the ticketing service (034 TicketingService/) uses; aliases share the value of the member they name.
        Unspecified = Unknown, Rt_ChangeUserFailed = 100
    }
}
