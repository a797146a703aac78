using System.Collections.Generic;

namespace Ralranor.TravelEnquiry.Models
{
    /// <summary>
    /// Class defines the filter set for products
    /// and the corresponding products, which will not be shown
    /// </summary>
    public class OperatorRelationProductRule
    {
        /// <summary>
        /// Gets or sets the filters. Is the rule broken, the products will
        /// not be shown.
        /// </summary>
        /// <value>
        /// The filters.
        /// </value>
        public List<OperatorRelationProductFilter> Filters { get; set; }

        /// <summary>
        /// Gets or sets the affected products, which will not
        /// be shown, if the rule criteria is true.
        /// </summary>
        /// <value>
        /// The affected products.
        /// </value>
        public List<string> AffectedProducts { get; set; }

        /// <summary>
        /// Adds the specified filter.
        /// </summary>
        /// <param name="filter">The filter.</param>
        public void Add(OperatorRelationProductFilter filter)
        {
            // Appends to the Filters list. After the two-argument constructor that list is never
            // null.
            Filters.Add(filter);
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="OperatorRelationProductRule"/> class.
        /// </summary>
        public OperatorRelationProductRule()
        {
            AffectedProducts = new List<string>();
            Filters = new List<OperatorRelationProductFilter>();
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="OperatorRelationProductRule"/> class.
        /// </summary>
        /// <param name="affectedProducts">The affected products.</param>
        /// <param name="filters">The filters.</param>
        public OperatorRelationProductRule(List<string> affectedProducts = null, List<OperatorRelationProductFilter> filters = null)
        {
            // Null inputs become empty lists, so an empty rule never breaks. Its MoT and operator
            // checks are skipped and it has no products.
            AffectedProducts = affectedProducts == null ? new List<string>() : affectedProducts;
            Filters = filters == null ? new List<OperatorRelationProductFilter>() : filters;
        }

    }
}
