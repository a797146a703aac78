/*
 * Contract for a menu screen that selects a billing address, exposing the choice as a nullable
 * PayMethodBillingAddress.
 */
namespace Ralranor.App.Common.ViewModels.Payment
{
    using Ralranor.App.Core.Architecture;
    using Ralranor.App.Core.Menus;
    using Ralranor.App.Module.VasWebApi.Models.Payment;

    public interface ILogPayBillingAddressViewModel : IMenuViewModel
    {
        PayMethodBillingAddress? SelectedAddress { get; }
    }
}
