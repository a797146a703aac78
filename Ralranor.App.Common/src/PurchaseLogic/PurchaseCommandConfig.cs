/*
 * Holds text resources for purchase commands, here only the message used when the internet
 * connection is poor.
 */
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;

namespace Ralranor.App.Common.PurchaseLogic
{
    public class PurchaseCommandConfig
    {
        #region Texts
        public ITextResource BadInternetConnectionErrorText { get; set; }
        #endregion
    }
}
