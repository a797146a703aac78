namespace Ralranor.Api.Core.Contracts
{
    /// <summary>
    /// Key of a text resource, optionally bound to a tariff.
    /// </summary>
    public interface ITextResource
    {
        string Key { get; }
        string TariffId { get; }
    }
}
