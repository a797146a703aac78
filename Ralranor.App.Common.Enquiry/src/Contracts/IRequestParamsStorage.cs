namespace Ralranor.App.Common.Enquiry.Contracts
{
    using Ralranor.TravelEnquiry.Definitions;
    using Ralranor.TravelEnquiry.Models;

    /// <summary>
    /// Stores the search options chosen by the user so later searches start from them. Which
    /// options are kept is governed by the SaveableRequestParams flags, so only interchanges,
    /// obstacles, walking speed and modes of transport can be covered.
    /// </summary>
    public interface IRequestParamsStorage
    {
        /// <summary>
        /// This method sets the properties saved in the requestParams from the
        /// saved RequestParam to the given currentParams.
        /// It also returns the new saved RequestParams.
        /// </summary>
        /// <returns>The saved request parameters.</returns>
        /// <param name="currentParams">Current params.</param>
        RequestParams SetSavedRequestParams(RequestParams currentParams);

        /// <summary>
        /// This method is used to save the properties defined in ConfigurableRequestParams
        /// from the given requestParams.
        /// </summary>
        /// <param name="requestParams">Request parameters to save the properties from.</param>
        void SaveRequestParams(RequestParams requestParams);

        /// <summary>
        /// Gets the request parameters with the stored values from the properties
        /// defined in SaveableRequestParams.
        /// </summary>
        /// <returns>The request parameters.</returns>
        RequestParams GetRequestParams();
    }
}
