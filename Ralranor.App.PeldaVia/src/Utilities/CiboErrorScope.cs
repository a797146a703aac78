namespace Ralranor.App.PeldaVia.Utilities
{
    /// <summary>
    /// The area an error occurred in. Unknown is the default value 0.
    /// </summary>
    public enum CiboErrorScope
    {
        Unknown,
        CheckIn,
        CheckOut,
        MyTickets,
        Login,

        // Names the Dordalio screens use; aliases share the value of the member they name:
        // the start station is the check-in's, the end station the check-out's.
        Normal = Unknown,
        CiboCheckIn = CheckIn,
        Arrival = CheckIn,
        TravelStart = CheckIn,
        Departure = CheckOut,
        TravelEnd = CheckOut,
    }
}
