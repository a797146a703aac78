namespace Ralranor.App.Module.Payment
{
    /// <summary>
    /// Outcome of a credit query; only NoError comes with a usable result.
    /// </summary>
    public enum CreditQueryError
    {
        NoError,
        TimeOut,
        ConnectionLoss,
        UnknownError,
        // Name the LogPay app provider (028) uses; alias of the member it names.
        None = NoError
    }
}
