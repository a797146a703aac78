using System;
using System.Collections.Generic;
using System.Linq;
using Ralranor.TravelEnquiry.Definitions;

namespace Ralranor.TravelEnquiry.Models
{
    /// <summary>
    /// Evaluates the operatorrelations against the found trails
    /// </summary>
    public class OperatorRelationFilterHelper
    {
        /// <summary>
        /// Gets or sets the rules to evaluate the connection.
        /// </summary>
        /// <value>
        /// The rules.
        /// </value>
        public List<OperatorRelationProductRule> Rules { get; set; }
        /// <summary>
        /// Gets or sets the Public Transport reference.
        /// If products will be filtered, it can be verified,
        /// which operator rules have been used
        /// </summary>
        /// <value>
        /// The pv.
        /// </value>
        public string Pv { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="OperatorRelationFilterHelper"/> class.
        /// </summary>
        public OperatorRelationFilterHelper()
        {

        }


        /// <summary>
        /// Gets the match result
        /// </summary>
        /// <param name="c">The c.</param>
        /// <returns></returns>
        public Dictionary<string, string> GetMatchResult(Connection c)
        {
            // Returns null when no rule is broken, never an empty dictionary; callers must check
            // for null.
            var forbidden = ForbiddenProducts(c);
            if (forbidden.Count == 0)
            {
                return null;
            }

            return new Dictionary<string, string>
            {
                { "Pv", Pv },
                { "ConnectionNotSuitableForProducts", String.Join("|",forbidden) }
            };
        }

        /// <summary>
        /// Forbiddens the products.
        /// </summary>
        /// <param name="c">The c.</param>
        /// <returns></returns>
        private List<string> ForbiddenProducts(Connection c)
        {
            // Yes, switching between Operator.id and labeled
            // operator names, which are internal defined ids
            // to simplify handling of couplings.
            // Operator names where MoT will be compared, are virtual
            // and will never correspond with a serive operator.

            List<string> forbiddenProducts = new List<string>();

            // "Note the rules for evaluation"
            // It's possible, that rules implicit are weakening
            // the result for the criteria (e.g. connection must match 
            // any operator in route).
            // To avoid those bunching the rules will be divived in 
            // Mot rules, operator rules and route rules.

            // The brokenRules just save the state of a rule during
            // the validation is carried out. It's the criteria for
            // adding or not adding affected products to the forbidden products.
            List<bool> brokenRules = new List<bool>();
            // One flag per rule, indexed in parallel with Rules. Adding the same rule instance
            // twice breaks this, because IndexOf always finds the first entry.
            Rules.ForEach(r => { brokenRules.Add(false); });

            // If the route has changed
            // (more than one tariff) cancel all rule checks

            if (c.TarifficationData == null || c.TarifficationData.Count != 1)
            {
                // With zero or several tariffs nothing is forbidden, so every product stays
                // allowed.
                return forbiddenProducts;
            };


            // *** Inspecting MoTs

            foreach (var rule in Rules)
            {
                List<MoTTypeEnum> allowedMoTs = new List<MoTTypeEnum>();

                // Collecting the rule information

                // If there is no rule, continue with the operators,
                // because "not defined" should match all connections
                rule.Filters.ForEach(f => allowedMoTs.AddRange(f.SuitableMoTs));

                // Empty MoT lists in every filter mean no restriction on vehicle types for this
                // rule.
                if (allowedMoTs.Count > 0)
                {
                    allowedMoTs = allowedMoTs.Distinct().ToList();

                    // Searching for problems
                    var notFoundMoT = c.TarifficationData.First().InvolvedMoT.Where(m => !allowedMoTs.Contains(m)).ToList();

                    if (notFoundMoT.Count > 0)
                    {
                        brokenRules[Rules.IndexOf(rule)] = true;
                    };
                }
            }
            // ***** Operator *****
            foreach (var rule in Rules)
            {
                List<string> allowedOperators = new List<string>();

                // Rules already broken on MoT skip the later checks; the outcome is the same
                // either way.
                if (!brokenRules[Rules.IndexOf(rule)])
                {
                    rule.Filters.ForEach(f => allowedOperators.AddRange(f.SuitableOperators));

                    if (allowedOperators.Count > 0)
                    {
                        allowedOperators = allowedOperators.Distinct().ToList();

                        // Looking for problems
                        var notFoundOperators = c.TarifficationData.First().Operators.Where(o => !allowedOperators.Contains(o.Id)).ToList();

                        if (notFoundOperators.Count > 0)
                        {
                            brokenRules[Rules.IndexOf(rule)] = true;
                        };
                    }
                }
            }

            // ***** Route *****
            foreach (var rule in Rules)
            {
                if (!brokenRules[Rules.IndexOf(rule)])
                {
                    foreach (var filter in rule.Filters)
                    {
                        // The route check applies only to filters that list IFOPTs, and only to
                        // sections whose operator is in that same filter's list.
                        if (filter.SuitableIfopts != null && filter.SuitableIfopts.Count > 0)
                        {
                            foreach (Section section in c.Sections)
                            {
                                // Walking sections and sections without an operator are never
                                // checked against stops. A null Course throws.
                                if (section.Course.ServiceOperator != null && section.Course.Type != MoTTypeEnum.Walk)
                                {
                                    if (filter.SuitableOperators.Contains(section.Course.ServiceOperator.Id))
                                    {
                                        // All stations of the section must fit
                                        // the suitable ifopts, as well as
                                        // start and destination of the section.
                                        var ifopts = section.Stations.Select(s => s.Ifopt).ToList();
                                        // Start and destination are added because Stations may
                                        // omit them. A null Stations list throws.
                                        ifopts.Add(section.Start.Ifopt);
                                        ifopts.Add(section.Destination.Ifopt);

                                        // A single stop on an in-scope section that is outside the
                                        // list breaks the rule. Matching is exact string equality
                                        // on the full IFOPT.
                                        var forbiddenIfopts = ifopts.Distinct().ToList().Where(s => !filter.SuitableIfopts.Contains(s)).ToList();
                                        if (forbiddenIfopts.Count > 0)
                                        {
                                            brokenRules[Rules.IndexOf(rule)] = true;
                                        };
                                    }
                                }
                            }
                        }
                    }
                }
            }

            Rules.ForEach(r =>
            {
                // Collecting the products for a affected rules
                if (brokenRules[Rules.IndexOf(r)])
                {
                    // Broken rules contribute their products in Rules order.
                    forbiddenProducts.AddRange(r.AffectedProducts);
                }
            });

            return forbiddenProducts;
        }


    }
}
