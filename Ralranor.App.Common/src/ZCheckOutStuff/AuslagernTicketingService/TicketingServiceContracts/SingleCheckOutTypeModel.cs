/*
 * Describes one selectable checkout type by its description, type, and login and purchase
 * availability, plus two async steps supplied as delegates. CheckOutWorkFlow runs the required
 * workflow step. PostExecutionTask runs the optional post step. Both take a CheckOutResultModel
 * and return an error code paired with a model, so a caller can feed the first result's model into
 * the second.
 */
using System;
using System.Threading.Tasks;
using Ralranor.App.Common.ZCheckOutStuff.AuslagernTicketingService.TicketingServiceContracts;
using Ralranor.App.Module.Payment;

namespace Ralranor.App.Common.ZCheckOutStuff.AuslagernTicketingService.TicketingServiceContracts
{
    public class SingleCheckOutTypeModel
    {
        private readonly Func<CheckOutResultModel, Task<(GuestCheckOutError, CheckOutResultModel)>> _postExecutionTask;
        private readonly Func<CheckOutResultModel, Task<(GuestCheckOutError, CheckOutResultModel)>> _checkOutWorkFlowTask;

        public SingleCheckOutTypeModel(string description, CheckOutType type, bool isLoginAvailable, bool isPurchaseAvailable, Func<CheckOutResultModel, Task<(GuestCheckOutError, CheckOutResultModel)>> checkOutWorkFlow, Func<CheckOutResultModel, Task<(GuestCheckOutError, CheckOutResultModel)>> postExecutionTask = null)
        {
            DescriptionText = description;
            Type = type;
            IsLoginAvailable = isLoginAvailable;
            IsPurchaseAvailable = isPurchaseAvailable;
            _checkOutWorkFlowTask = checkOutWorkFlow;
            _postExecutionTask = postExecutionTask;
        }

        public string DescriptionText { get; }
        public bool IsLoginAvailable { get; }
        public bool IsPurchaseAvailable { get; }
        public CheckOutType Type { get; }

        public async Task<(GuestCheckOutError Error, CheckOutResultModel Model)> CheckOutWorkFlow(CheckOutResultModel model)
        {
            // The constructor does no null check, so a null workflow delegate fails only here,
            // with a NullReferenceException when it is invoked.
            return await _checkOutWorkFlowTask(model);
        }

        public async Task<(GuestCheckOutError, CheckOutResultModel)> PostExecutionTask(CheckOutResultModel model)
        {
            if (_postExecutionTask != null)
            {
                return await _postExecutionTask(model);
            }

            // With no post step the result is GuestCheckOutError.None and the same model instance,
            // so callers can run this step unconditionally.
            return (GuestCheckOutError.None, model);
        }
    }
}
