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
    }
}
