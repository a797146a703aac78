namespace Ralranor.App.Module.Payment
{
    
    /// <summary>
    /// Result of a top-up; Canceled covers the user stopping it.
    /// </summary>
    public enum TopUpError
    {
        NoError,
        Canceled,
        NoBrowserFound,
        TimeOut,
        ConnectionLoss,
        UnknownError
    }

}
