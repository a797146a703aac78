using System.Collections.Generic;
using System.Threading.Tasks;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.Menus;
using Ralranor.App.Module.VasWebApi.Contracts.Payment;

namespace Ralranor.App.Common.UserTracker
{
    /// <summary>
    /// Helper interface to evaluate and format user tracking values.
    /// </summary>
    public interface IUserTrackerHelper
    {
        /// <summary>
        /// Evaluates the product category for tagging.
        /// </summary>
        string GetUserTrackerPurchaseProductCategory(string priceLevelId);

        /// <summary>
        /// Evaluates the payMethodName for tagging.
        /// </summary>
        string GetPayMethodName(ChargeCardTypeEnum type);

        /// <summary>
        /// Creates a hash for the received email adress.
        /// </summary>
        string GenerateHashFromEmail(string email);

        /// <summary>
        /// Sends tracking for the validation state of a set of text inputs.
        /// </summary>
        Task EvaluateTextInputItems(List<TextInputItem> inputItems);

        /// <summary>
        /// Tracks a single input field; error is only relevant when errorEnabled is true.
        /// </summary>
        Task EvaluateTextInputItem(ITextResource fieldNameEnum, ITextResource error, bool errorEnabled);
    }
}
