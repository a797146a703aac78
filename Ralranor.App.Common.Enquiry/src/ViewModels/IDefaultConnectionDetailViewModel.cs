/*
 * Extends the base connection detail view model contract, keeping its Setup, texts, commands and
 * sections, with one visibility state for the indicator shown while products load.
 */
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Utilities;
using Ralranor.Api.Core.Contracts;

namespace Ralranor.App.Common.Enquiry.ViewModels
{
    public interface IDefaultConnectionDetailViewModel : IBaseConnectionDetailViewModel
    {
        /// <summary>
        /// Gets the load products loading indicator visibility.
        /// </summary>
        VisibilityState LoadProductsLoadingIndicatorVisibility { get; }
    }
}
