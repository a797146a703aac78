namespace Ralranor.App.Module.Ticketing.ProductParameter
{
    /// <summary>
    /// The passengers (traveller type, "Reisendenart") value of a product item.
    /// </summary>
    public class PassengerParameter : ParameterValue
    {
    }
}
