/*
 * Type and mode of the pay method to be created.
 */
namespace Ralranor.App.Module.Ticketing.Contracts.Payment
{
    public interface IPayMethodCreationParameters
    {
        PayMethodType Type { get; }

        PayMethodMode Mode { get; }
    }
}
