/*
 * Declares a contract with one parameterless asynchronous operation that produces a
 * MostLikelyRelationResult.
 */
using System.Threading.Tasks;
using Ralranor.App.Module.Ticketing.Contracts.User;
using Ralranor.App.Module.Ticketing.ProductParameter;
using Ralranor.App.Module.Ticketing.ProductService;
using Ralranor.App.Module.Ticketing.TicketingService.Strategy.Account;
using Ralranor.App.Module.Ticketing.TicketingService.Strategy.Orders;
using Ralranor.App.Module.Ticketing.TicketingService.Strategy.PayMethods;
using Ralranor.App.Module.VasWebApi.WebApi;
using ModuleContractUser = Ralranor.App.Module.Ticketing.Contracts.User;

namespace Ralranor.App.Module.Ticketing.TicketingService
{
    public interface IRelationSearchService
    {
        /// <summary>
        /// With no arguments, any input the lookup needs must come from the implementing class
        /// itself; callers await the task to get the result.
        /// </summary>
        Task<MostLikelyRelationResult> GetMostLikelyRelationAsync(); 
    }
}
