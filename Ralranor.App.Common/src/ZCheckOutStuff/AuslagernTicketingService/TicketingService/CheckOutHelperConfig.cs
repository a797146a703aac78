/*
 * Abstract checkout configuration: subclasses supply the default and available checkout types, a
 * login check, and the opening of overview and review view models for a checkout result.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralranor.App.Common.ZCheckOutStuff.AuslagernTicketingService.TicketingServiceContracts;

namespace Ralranor.App.Common.ZCheckOutStuff.AuslagernTicketingService.TicketingService
{
	public abstract class CheckOutHelperConfig
    {
        public abstract SingleCheckOutTypeModel DefaultCheckOut { get; }
        public abstract List<SingleCheckOutTypeModel> AvailableCheckOutTypes { get; }


        public abstract Task<bool> LoginCheck();

        public abstract Task<ICheckOutOverviewViewModel> OpenCheckOutOverviewViewModel(CheckOutResultModel model);

        public abstract Task<ICheckOutReviewViewModel> OpenCheckOutReviewViewModel(CheckOutResultModel model, CheckOutType type);
    }
}
