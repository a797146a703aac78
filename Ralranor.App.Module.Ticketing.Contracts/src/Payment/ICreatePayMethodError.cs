/*
 * Pay method creation failure: a CreatePayMethodErrors code and a message.
 */
namespace Ralranor.App.Module.Ticketing.Contracts.Payment
{
    public interface ICreatePayMethodError
    {
        string Message { get; }

        CreatePayMethodErrors Error { get; }
    }
}
