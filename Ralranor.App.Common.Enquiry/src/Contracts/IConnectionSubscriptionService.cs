using Ralranor.App.Common.Enquiry.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Ralranor.App.Common.Enquiry.Contracts
{
    /// <summary>
    /// Represents the service for connection subscriptions
    /// </summary>
    public interface IConnectionSubscriptionService
    {
        /// <summary>
        /// Gets the subscriptions from local storage.
        /// </summary>
        /// <returns>The connection subscriptions.</returns>
        Task<List<ConnectionSubscriptionModel>> GetSubscriptions();

        /// <summary>
        /// Sets the subscriptions to local storage.
        /// </summary>
        /// <param name="subscriptions">The subscriptions.</param>
        Task SetSubscriptions(List<ConnectionSubscriptionModel> subscriptions);

        /// <summary>
        /// Adds a subscription to the local storage.
        /// </summary>
        /// <param name="subscription">The subscription.</param>
        Task AddSubscription(ConnectionSubscriptionModel subscription);

        /// <summary>
        /// Removes the subscription from the local storage.
        /// </summary>
        /// <param name="subscriptionId">The identifier for the subscription to remove.</param>
        Task RemoveSubscription(string subscriptionId);
    }
}
