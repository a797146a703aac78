/*
 * Holds the RegisterPayMethodLogo setting as a settable property for payment helper configuration.
 */
using System.Runtime.CompilerServices;
using Ralranor.App.Common.ViewModels.Payment;

namespace Ralranor.App.Common.Payment
{
    public class PaymentHelperConfig
    {
        public RegisterPayMethodLogo RegisterPayMethodLogo { get; set; }
    }
}
