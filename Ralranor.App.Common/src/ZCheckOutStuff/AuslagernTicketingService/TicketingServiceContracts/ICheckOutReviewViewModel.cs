/*
 * Declares a checkout review screen contract configured by Setup with a config, menu items and a
 * checkout result model. IsReviewSuccessful is a CheckOutResultCode rather than a bool, and
 * CheckOutType stays settable after Setup. CreatePassword returns a string asynchronously.
 */
using Ralranor.App.Common.Models;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Menus;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;

namespace Ralranor.App.Common.ZCheckOutStuff.AuslagernTicketingService.TicketingServiceContracts
{
    public interface ICheckOutReviewViewModel : IMenuViewModel, INotifyPropertyChanged, IBackableViewModel
    {
        CheckOutResultCode IsReviewSuccessful { get; }

        CheckOutType CheckOutType { get; set; }

        Core.Contracts.ICommand CloseCommand { get; }

        Core.Contracts.ICommand BuyCommand { get; }

        IImage CloseImage { get; }

        string BuyButtonText { get; }

        string BelowBuyButtonLabelText { get; }

        ButtonColorsModel BuyButtonColors { get; }

        bool IsBuyingEnabled { get; set; }

        Task<string> CreatePassword();

        /// <summary>
        /// CheckOutType.Anonymous shares its value with Default, so omitting the last argument is
        /// the same as passing Anonymous.
        /// </summary>
        void Setup(CheckOutReviewViewModelConfig config,
            List<MenuItem> items,
            CheckOutResultModel checkOutInfo,
            CheckOutType checkOutType = CheckOutType.Default);
    }
}
