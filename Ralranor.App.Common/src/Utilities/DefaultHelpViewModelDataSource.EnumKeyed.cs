/*
 * Builds the FAQ menu items for a help screen. It derives numbered resource enum keys from the
 * first question and answer key names, looks up their texts, and wraps each valid pair in a
 * collapsible styled info item. Reading stops at the first missing enum member or after
 * NumberOfFaqs pairs. Pairs whose text is blank, the placeholder, or equal to the key name are
 * skipped.
 */
namespace Ralranor.App.Common.Utilities
{
    using System;
    using System.Collections.Generic;

    using Ralranor.App.Common.Extensions;
    using Ralranor.App.Common.MenuItems;
    using Ralranor.App.Common.Models;
    using Ralranor.App.Common.Theme;
    using Ralranor.App.Common.ViewModels;
    using Ralranor.App.Core.Architecture;
    using Ralranor.App.Core.Contracts;
    using Ralranor.App.Core.InputValidation;
    using Ralranor.App.Core.Menus;

    using VisibilityState = Ralranor.App.Core.Utilities.VisibilityState;

    public static class DefaultHelpViewModelDataSource<TTextResourceEnum> where TTextResourceEnum : struct, Enum
    {
        /// <summary>
        /// Resource text that marks a deliberately empty FAQ entry; any pair using it is skipped.
        /// </summary>
        private const string EmptyFaqText = "<empty>";

        /// <summary>
        ///     The number of FAQs.
        /// </summary>
        private const int NumberOfFaqs = 30;

        /// <summary>
        ///     Defines the colorsFAQItem.
        /// </summary>
        private static InfoItemColorsModel colorsFAQItem = new InfoItemColorsModel() { BackgroundColor = CommonColor.InfoFAQItemBackground };

        public static List<MenuItem> GetDataSource(
            IAppContext app,
            string faqQuestion1,
            string faqAnswer1)
        {
            var input = app.Resolve<InputDataValidation>();

            var result = new List<MenuItem>();

            // Drops the last character of the key name, so "FaqQuestion1" becomes "FaqQuestion"
            // before 1 to 30 are appended. An empty name makes Remove throw.
            string faqQuestionStart = faqQuestion1.Remove(faqQuestion1.Length - 1);

            string faqAnswerStart = faqAnswer1.Remove(faqAnswer1.Length - 1);

            for (int i = 1; i <= NumberOfFaqs; i++)
            {
                // Both enum members must exist for index i. The first index that lacks either one
                // ends the loop, so FAQs after a gap are never read.
                if (!Enum.TryParse(faqQuestionStart + i, out TTextResourceEnum faqKey) ||

                    // Break if the translation for the last FAQ has been reached
                    !Enum.TryParse(faqAnswerStart + i, out TTextResourceEnum faqValue))
                {
                    break;
                }

                string question = app.GetResString(faqKey);
                string answer = app.GetResString(faqValue);

                // If a lookup returns the key name itself, no translation exists. That pair is
                // skipped, but later indices are still processed.
                if (!string.IsNullOrWhiteSpace(question) && !string.IsNullOrWhiteSpace(answer)

                    // Ignore FAQs without questions or answers
                    && !question.Equals(EmptyFaqText)
                    && !answer.Equals(EmptyFaqText)

                    // Ignore FAQs where the question or answer is equal to the TranslationKey (no translations available)
                    && !faqKey.ToString().Equals(question)
                    && !faqValue.ToString().Equals(answer))
                {
                    // Arrow icons start in the closed state. Links are clickable only when the
                    // answer contains an http or https link, per the tuple's first element.
                    var item = new StyledInfoMenuItem(DefaultHelpViewModelDataSource<TTextResourceEnum>.colorsFAQItem)
                                   {
                                       Title = question,
                                       ClosableText = answer,
                                       InfoImageOpened = CommonImageRessource.ICON_ARROW_DOWN,
                                       CurrentInfoImage = CommonImageRessource.ICON_ARROW_RIGHT,
                                       InfoImageClosed = CommonImageRessource.ICON_ARROW_RIGHT,
                                       SubTitleIsVisible = VisibilityState.HiddenState,
                                       LinksClickable =
                                           input.CheckIfTextContains(
                                               app.GetResString(faqValue),
                                               TextContainsInspectionType.HttpOrHttps).Item1
                                   };
                    result.Add(item);
                }
            }

            return result;
        }
    }
}
