/*
 * Declares a checkout overview screen contract configured by Setup with a config and a list of
 * menu items. SelectedType exposes the chosen checkout type model read-only.
 */
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Menus;
using System.Collections.Generic;
using System.ComponentModel;

namespace Ralranor.App.Common.ZCheckOutStuff.AuslagernTicketingService.TicketingServiceContracts
{
    public interface ICheckOutOverviewViewModel : IMenuViewModel, INotifyPropertyChanged, IBackableViewModel
    {
        SingleCheckOutTypeModel SelectedType { get; }

        Core.Contracts.ICommand SelectItemCommand { get; }

        void Setup(CheckOutOverviewViewModelConfig config, List<MenuItem> items);
    }
}
