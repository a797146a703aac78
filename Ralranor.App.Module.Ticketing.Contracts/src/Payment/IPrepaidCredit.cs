/*
 * Prepaid credit balance as a decimal amount with its currency.
 */
namespace Ralranor.App.Module.Ticketing.Contracts.Payment
{
    public interface IPrepaidCredit
    {
        string Currency { get; }

        decimal Credit { get;}
    }
}
