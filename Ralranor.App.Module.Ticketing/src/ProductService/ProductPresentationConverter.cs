/*
 * Turns a purchase-not-allowed rule from the purchase configuration into a pre-selling rule. The
 * rule's weekday enum values are mapped onto System.DayOfWeek, and the time window is read from
 * the rule's DayTime element when it is present, falling back to the rule's own From and To
 * otherwise. The method keeps no state, so repeated calls with the same rule give equal results.
 */
namespace Ralranor.App.Module.Ticketing.ProductService
{
    using System;
    using System.Collections.Generic;

    using Ralranor.App.Module.PurchaseConfiguration;

    /// <summary>
    /// The product presentation converter.
    /// </summary>
    public static class ProductPresentationConverter
    {
        /// <summary>
        /// The converts <see cref="ValidityValueTypePurchaseNotAllowedRule"/> to <see cref="ProductParameter.PreSellingRules"/>.
        /// </summary>
        /// <param name="notAllowedPurchase">
        /// The not allowed purchase.
        /// </param>
        /// <returns>
        /// The <see cref="ProductParameter.PreSellingRules"/>.
        /// </returns>
        public static ProductParameter.PreSellingRules ConvertPurchaseNotAllowed(ValidityValueTypePurchaseNotAllowedRule notAllowedPurchase)
        {
            // Weekdays are collected in input order. A WeekDay value that matches none of the
            // seven cases below is left out, and a weekday that occurs twice in the input is added
            // twice, because nothing removes duplicates.
            var weekdays = new List<DayOfWeek>();

            // Precondition: notAllowedPurchase and its WeekDay collection must both be non-null,
            // because both are dereferenced here without a check.
            foreach (var weekDay in notAllowedPurchase.WeekDay)
            {
                switch (weekDay)
                {
                    case ValidityValueTypePurchaseNotAllowedRuleWeekDay.Mon:
                        weekdays.Add(DayOfWeek.Monday);
                        break;
                    case ValidityValueTypePurchaseNotAllowedRuleWeekDay.Tue:
                        weekdays.Add(DayOfWeek.Tuesday);
                        break;
                    case ValidityValueTypePurchaseNotAllowedRuleWeekDay.Wed:
                        weekdays.Add(DayOfWeek.Wednesday);
                        break;
                    case ValidityValueTypePurchaseNotAllowedRuleWeekDay.Thu:
                        weekdays.Add(DayOfWeek.Thursday);
                        break;
                    case ValidityValueTypePurchaseNotAllowedRuleWeekDay.Fri:
                        weekdays.Add(DayOfWeek.Friday);
                        break;
                    case ValidityValueTypePurchaseNotAllowedRuleWeekDay.Sat:
                        weekdays.Add(DayOfWeek.Saturday);
                        break;
                    case ValidityValueTypePurchaseNotAllowedRuleWeekDay.Sun:
                        weekdays.Add(DayOfWeek.Sunday);
                        break;
                }
            }
            // The DayTime value takes priority. The rule's own From is used only when DayTime is
            // null or its From is null. For example, a rule without a DayTime element yields
            // notAllowedPurchase.From, and the line below does the same for To.
            var from = notAllowedPurchase.DayTime?.From ?? notAllowedPurchase.From;
            var to = notAllowedPurchase.DayTime?.To ?? notAllowedPurchase.To;
            // Begin has no fallback, so a rule without DayTime passes null as the third argument.
            // The argument order is from, to, begin, weekdays.
            var preSelling = new ProductParameter.PreSellingRules(from, to, notAllowedPurchase.DayTime?.Begin, weekdays);
            return preSelling;
        }
    }
}
