/*
 * Builds the FAQ entries for a help screen by probing numbered text resources. The first question
 * and answer keys, minus their last character, become prefixes, and prefix+1, prefix+2 and so on
 * are looked up until a pair is missing or both of its texts are blank. Each pair with real text
 * becomes a collapsible styled menu item with arrow icons. An optional FaqItemsConfig sets fonts,
 * divider and colors.
 */
using System;
using System.Collections.Generic;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.Theme;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Theme;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Core.Architecture;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.InputValidation;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Module.TicketingApp.Resources;

namespace Ralranor.App.Common.Utilities
{
    /// <summary>
    /// Fields left unset fall back at item creation: fonts become null, ShowDivider becomes false,
    /// and Colors become the shared default.
    /// </summary>
    public class FaqItemsConfig
    {
        public Font TitleFont { get; set; }
        public Font TitleFontOpened { get; set; }
        public bool ShowDivider { get; set; }
        public InfoItemColorsModel Colors { get; set; }
    }

    public static class DefaultHelpViewModelDataSource
    {
        /// <summary>
        /// One color instance is shared by every item created without config colors.
        /// </summary>
        private static readonly InfoItemColorsModel DefaultColorsFaqItem = new InfoItemColorsModel
        {
            BackgroundColor = CommonColor.InfoFAQItemBackground
        };

        /// <summary>
        /// A question or answer with exactly this text is left out of the list.
        /// </summary>
        private const string EmptyFaqText = "<empty>";

        public static List<MenuItem> GetDataSource(ICoreApp coreApp, string faqQuestion1, string faqAnswer1, FaqItemsConfig config = null)
        {
            var resourcesCacheService = coreApp.GetService<IResourcesCacheService>();
            var inputDataValidation = coreApp.GetService<InputDataValidation>();
            var result = new List<MenuItem>();
            // Example: keys "Q1" and "A1" give prefixes "Q" and "A", so the lookups are Q1/A1,
            // Q2/A2 and so on. Only one character is cut, so the given keys must end in the single
            // digit for entry 1. An empty string makes Remove throw.
            var faqQuestion1prefix = faqQuestion1.Remove(faqQuestion1.Length - 1);
            var faqAnswer1prefix = faqAnswer1.Remove(faqAnswer1.Length - 1);
            var i = 1;

            ITextResourcesCache textResourcesCache = coreApp.GetService<ITextResourcesCache>();
            while (true)
            {
                // A null resource means the numbered key does not exist, and it ends the loop.
                var questionResource = textResourcesCache.GetResource(faqQuestion1prefix + i.ToString(), null);
                if (questionResource == null)
                    break;

                var answerResource = textResourcesCache.GetResource(faqAnswer1prefix + i.ToString(), null);
                if (answerResource == null)
                    break;
                
                var questionText = resourcesCacheService.GetResString(questionResource);
                var answerText = resourcesCacheService.GetResString(answerResource);

                // Only a pair where both texts are blank ends the loop. A pair where just one text
                // is blank is skipped at the next check, and numbering continues.
                if (string.IsNullOrWhiteSpace(questionText) && string.IsNullOrWhiteSpace(answerText))
                    break;

                // A pair is skipped if either text is blank, equals the placeholder, or equals its
                // own resource's ToString().
                if (!string.IsNullOrWhiteSpace(questionText) && !string.IsNullOrWhiteSpace(answerText)
                                                             && !questionText.Equals(EmptyFaqText, StringComparison.Ordinal)
                                                             && !answerText.Equals(EmptyFaqText, StringComparison.Ordinal)
                                                             && !questionResource.ToString().Equals(questionText, StringComparison.Ordinal)
                                                             && !answerResource.ToString().Equals(answerText, StringComparison.Ordinal))
                {
                    var item = new StyledInfoMenuItem(config?.Colors ?? DefaultColorsFaqItem)
                    {
                        Title = questionText,
                        ClosableText = answerText,
                        InfoImageOpened = CommonImageRessource.ICON_ARROW_DOWN,
                        CurrentInfoImage = CommonImageRessource.ICON_ARROW_RIGHT,
                        InfoImageClosed = CommonImageRessource.ICON_ARROW_RIGHT,
                        SubTitleIsVisible = VisibilityState.LetThereBeSpace,
                        LinksClickable = inputDataValidation.CheckIfTextContains(resourcesCacheService.GetResString(answerResource), TextContainsInspectionType.Link).Item1,
                        TitleFont = config?.TitleFont,
                        TitleFontOpened = config?.TitleFontOpened,
                        ShowDivider = config?.ShowDivider ?? false,
                        LabelsTapEnabled = true
                    };

                    result.Add(item);
                }

                // The counter advances for skipped pairs too, so a skipped number does not stop
                // later entries from loading.
                i++;
            }

            return result;
        }
    }
}
