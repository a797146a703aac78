/*
 * Supplies a pay-method registration view model for a given registration type, built from the app
 * context and the parent pay-methods view model.
 */
using Ralranor.App.Core.Architecture;
using Ralranor.App.Common.ViewModels.Payment;
using Ralranor.App.Common.ViewModels.Settings;

namespace Ralranor.App.Common.Utilities
{
    public interface IRegisterPayMethodViewModelProvider
    {
        IPayMethodRegistrationViewModel GetSpecialRegisterPayMethodsViewModel(IAppContext app, RegisterPayMethodType payMethodType, IPayMethodsViewModel payMethodsVm);
    }
}
