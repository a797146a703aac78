using System.Collections.Generic;
using Ralranor.TravelEnquiry.Definitions;

namespace Ralranor.TravelEnquiry.Models
{
    // "For the meaning of this filters"
    // The definition of filter is a positive meaning. Connections will
    // tested on possible exclusion.
    // The test of connections against rules has the meaning, that a 
    // connection should match any of the rules. 
    // The Ifopts are endpoints such as the start, destination and stations 
    // of sections.
    // For matching Operators the serviceOperator of Sections for connections
    // will be checked.
    // For matching MoT every MoT used in the connection will be checked. 

    /// <summary>
    /// Filter for a operator request
    /// Any list of the filter can stay empty 
    /// and will be ignored.
    /// </summary>
    public class OperatorRelationProductFilter
    {

        /// <summary>
        /// Gets or sets the suitable ifopt's to show product, if both the operator
        /// and at least one ifopt is part of the connection route.
        /// </summary>
        /// <value>
        /// The suitable ifopts.
        /// </value>
        public List<string> SuitableIfopts { get; set; }

        /// <summary>
        /// Gets or sets the suitable motts to show product in a connection,
        /// either the motts and operators are part of the connection.
        /// </summary>
        /// <value>
        /// The suitable MoTs.
        /// </value>
        public List<MoTTypeEnum> SuitableMoTs { get; set; }

        /// <summary>
        /// Gets or sets the suitable operators to show product,
        /// which should always be available to the current Pv token.
        /// </summary>
        /// <value>
        /// The suitable operators.
        /// </value>
        public List<string> SuitableOperators { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="OperatorRelationProductFilter"/> class.
        /// </summary>
        public OperatorRelationProductFilter()
        {
            // Empty lists mean "no restriction" to the helper, so defaults must be empty, never
            // null.
            SuitableMoTs = new List<MoTTypeEnum>();
            SuitableIfopts = new List<string>();
            SuitableOperators = new List<string>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OperatorRelationProductFilter"/> class.
        /// </summary>
        /// <param name="ifopts">The ifopts.</param>
        /// <param name="mots">The mots.</param>
        /// <param name="operators">The operators.</param>
        /// <param name="products">The products.</param>
        public OperatorRelationProductFilter(List<string> ifopts, List<MoTTypeEnum> mots, List<string> operators, List<string> products)
        {
            // Arguments are stored as given. The helper expects non-null SuitableMoTs and
            // SuitableOperators, because it calls AddRange and Contains on them. The products
            // argument is ignored.
            SuitableMoTs = mots;
            SuitableIfopts = ifopts;
            SuitableOperators = operators;
        }

    }
}
