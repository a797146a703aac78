/*
 * Contract for a menu screen that registers a payment method. It is linked to an
 * IPayMethodsViewModel and shows a provider logo, powered-by text and a loading indicator.
 */
namespace Ralranor.App.Common.ViewModels
{
    using Ralranor.App.Common.ViewModels.Payment;
    using Ralranor.App.Common.ViewModels.Settings;
    using Ralranor.App.Core.Architecture;
    using Ralranor.App.Core.Contracts.UserInterface.Style;
    using Ralranor.App.Core.Menus;
    using Ralranor.App.Core.Utilities;
    using Ralranor.Api.Core.Contracts;

    public interface IRegisterPayMethodViewModel : IMenuViewModel
    {
        IPayMethodsViewModel PayMethodsVm { get; set; }

        /// <summary>
        /// Takes a RegisterPayMethodLogo value; None is member 0 and so the default of that enum
        /// type.
        /// </summary>
        RegisterPayMethodLogo RegisterPayMethodLogo { get; set; }

        VisibilityState PaymentProviderLogoVisibility { get; }

        IImage PaymentProviderLogo { get; }

        ITextResource PoweredByText { get; }

        VisibilityState LoadingIndicatorVisibility { get; }
    }
}
