using Ralranor.TravelEnquiry.Definitions;

namespace Ralranor.TravelEnquiry.Models
{
    /// <summary>
    /// Helperclass to define new kind of requestparameters for services
    /// </summary>
    public class IndividualRequestParameter
    {
        /// <summary>
        /// Gets or sets the name of the parameter.
        /// </summary>
        /// <value>
        /// The name of the parameter.
        /// </value>
        public string ParameterName { get; set; }
        /// <summary>
        /// Gets or sets the parameter value.
        /// </summary>
        /// <value>
        /// The parameter value.
        /// </value>
        public string ParameterValue { get; set; }
        /// <summary>
        /// Gets or sets for which type of request the parameter is suitable.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [request routes]; otherwise, <c>false</c>.
        /// </value>
        public System.Collections.Generic.List<RequestTypeEnum> UseForRequests { get; set; }
    }
}
