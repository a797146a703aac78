/*
 * Builds the help screen, with call and email buttons that are hidden when the client-mapped phone
 * number or support address is blank. It also builds a list of expandable FAQ items. FAQ entries
 * are discovered by probing text enum names with a rising number appended to a given key prefix.
 * Which FAQ sections appear depends on the HasCiboNrw feature flag. Email presses are guarded by a
 * flag shared by every execution of the command, so a press while the mail command is still
 * running does nothing.
 */
using Ralranor.App.Common.Commands;
using Ralranor.App.Common.Extensions;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.Theme;
using Ralranor.App.Common.ViewModels.Settings;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.InputValidation;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.Core.Theme;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Dordalio.Settings;
using Ralranor.App.Dordalio.Theme;
using Ralranor.App.Dordalio.Utilities;
using System;
using System.Collections.Generic;
using Ralranor.App.Module.TicketingApp.Resources;

namespace Ralranor.App.Dordalio.ViewModels
{
    public class DordalioHelpViewModel : HelpViewModel
    {
        protected IAppContext App => CoreApp.Current;
        private const string EmptyFaqText = "<empty>";
        /// <summary>
        /// Static and shared, so every FAQ item built by LoadFaqs in any instance uses the same
        /// colour set.
        /// </summary>
        private static readonly InfoItemColorsModel colorsFAQItem = new InfoItemColorsModel
        {
            BackgroundColor = CommonColor.InfoFAQItemBackground,
            TextViewContentColor = DordalioColor.InfoFAQItemTextViewContent,
            TitleColorOpened = DordalioColor.InfoFAQItemTitleOpened,
            SubTitleColorOpened = DordalioColor.InfoFAQItemSubTitleOpened,
            InfoImageColorOpened = DordalioColor.InfoFAQItemImageOpened
        };

        public DordalioHelpViewModel(IAppContext app)
            : base(app.Resolve<ICoreApp>())
        {
            // This local is captured by the EMailCommand lambda and persists across its executions
            // for this instance.
            bool isInProgress = false;
            var currentPhoneNumber = DordalioClientMappingHelper.GetCurrentPhoneNumber(app);
            var supportEMailAddress = DordalioClientMappingHelper.GetCurrentEMailAddress(app);
            var serviceHelper = App.Resolve<IServiceHelper>();
            var permissionHelper = App.Resolve<IPermissionHelper>();

            Title = app.GetResString(Text.HELPVIEWMODEL_TITLE);

            // A null, empty or whitespace-only number sets the button to Gone, so it takes no
            // layout space.
            CallButtonVisibility = string.IsNullOrWhiteSpace(currentPhoneNumber)
                ? VisibilityState.Gone
                : VisibilityState.Visible;

            EMailButtonVisibility = string.IsNullOrWhiteSpace(supportEMailAddress)
                ? VisibilityState.Gone
                : VisibilityState.Visible;

            EMailCommand = new AsyncCommand(async () =>
            {
                // Both the flag and IsEmailButtonEnabled are set before the await and cleared
                // after it, covering the whole time the mail command runs.
                if (!isInProgress)
                {
                    isInProgress = true;
                    IsEmailButtonEnabled = false;
                    await App.Resolve<IGlobalCommands>().SupportMailCommand.Execute(supportEMailAddress);
                    isInProgress = false;
                    IsEmailButtonEnabled = true;
                }
            });

            // The number used here is the one resolved at construction, while CallButtonLabel
            // resolves it again on every read.
            CallCommand = new ActionCommand(() =>
            {
                serviceHelper.OpenTelephone(currentPhoneNumber);
            });

            List<MenuItem> dataSource = GetDataSource();
            MenuItems = new InMemoryDataSource<MenuItem>(dataSource);
        }

        public IImage EMailImage => DordalioImageRessource.ICON_HELP_EMAIL;
        public IImage CallImage => DordalioImageRessource.ICON_HELP_CALL;
        public IColor CallButtonTitleColor => DordalioColor.HelpCallTitle;
        public IColor EmailButtonTitleColor => DordalioColor.HelpEmailTitle;

        // We need to overwrite this property from the base to return a
        // mail address which is mapped to the running client.
        public override string EMailLabel => DordalioClientMappingHelper.GetCurrentEMailAddress(App);

        public string CallButtonLabel => DordalioClientMappingHelper.GetCurrentPhoneNumber(App);

        public VisibilityState CallButtonVisibility { get; }

        public ICommand CallCommand { get; protected set; }

        /// <summary>
        /// With Cibo, the order is: general header, general FAQs, EEZY header, EEZY FAQs. Without
        /// Cibo, the result is only the general FAQs with no header.
        /// </summary>
        private List<MenuItem> GetDataSource()
        {
            var returnValue = new List<MenuItem>();
            var feature = App.Resolve<IFeatureFlags>() as DordalioFeatureFlags;
            // This is false when the resolved flags are not DordalioFeatureFlags, because the as
            // cast gives null, and also when HasCiboNrw is false.
            var hasCibo = feature is { HasCiboNrw: true };

            // Generic FAQ header (for Cibo or default non-client tailored)
            if (hasCibo)
            {
                returnValue.AddRange(CiboUiHelper.CreateHeaderWithPlaceholder(App.GetResString(DordalioText.FAQ_HEADER)));
            }

            returnValue.AddRange(LoadFaqs(DordalioText.FAQ_QUESTION_1.ToString(), DordalioText.FAQ_ANSWER_1.ToString()));

            // Only add separator additional FAQs when there is a Cibo
            if (hasCibo)
            {
                returnValue.AddRange(CiboUiHelper.CreateHeaderWithPlaceholder(App.GetResString(DordalioText.FAQ_HEADER_EEZY), default, default, default, default, default, false));
                returnValue.AddRange(LoadFaqs(DordalioText.FAQ_QUESTION_EEZY_1.ToString(), DordalioText.FAQ_ANSWER_EEZY_1.ToString()));
            }

            return returnValue;
        }

        /// <summary>
        /// LoadFaqs strips one trailing character from each key, then tries suffixes 1, 2, 3 and so
        /// on. It stops at the first number where either the question or the answer name fails to
        /// parse as DordalioTextEnum. For example, "FAQ_QUESTION_1" becomes the prefix
        /// "FAQ_QUESTION_". If the answers run only to _3 while the questions run to _4, three
        /// pairs are read.
        /// </summary>
        private List<MenuItem> LoadFaqs(string faqQuestionEnumWithNumber, string faqAnswerEnumWithNumber)
        {
            var textContains = App.Resolve<InputDataValidation>();
            var items = new List<MenuItem>();

            // Assume there are FAQ entries exactly named like this, numbered consecutively from 1.
            // The last character of the given key is cut off and replaced by the running number.
            var faqQuestionLanguageKey = faqQuestionEnumWithNumber.Remove(faqQuestionEnumWithNumber.Length - 1);
            var faqAnswerLanguageKey = faqAnswerEnumWithNumber.Remove(faqAnswerEnumWithNumber.Length - 1);
            var iteration = 1;
            // Only one character is removed, so the given keys must end in a single digit: a key
            // ending in "_10" would leave the prefix "..._1".
            while (Enum.TryParse(faqQuestionLanguageKey + iteration, out DordalioTextEnum questionKey) && Enum.TryParse(faqAnswerLanguageKey + iteration, out DordalioTextEnum answerKey))
            {
                // The number advances before the placeholder check, so a skipped entry still moves
                // on to the next number rather than repeating.
                iteration++;
                var question = App.GetResString(new TextResourceApp(questionKey));
                var answer = App.GetResString(new TextResourceApp(answerKey));

                // Ignore placeholder in .json
                if (string.IsNullOrWhiteSpace(question) || string.IsNullOrWhiteSpace(answer) || question.Equals(EmptyFaqText, StringComparison.Ordinal) || answer.Equals(EmptyFaqText, StringComparison.Ordinal))
                {
                    continue;
                }

                // LinksClickable takes Item1 of the tuple returned by checking the answer text for
                // mail or http content.
                items.Add(new StyledInfoMenuItem(colorsFAQItem)
                {
                    Title = question,
                    ClosableText = answer,
                    InfoImageOpened = CommonImageRessource.ICON_ARROW_DOWN,
                    InfoImageClosed = CommonImageRessource.ICON_ARROW_RIGHT,
                    SubTitleIsVisible = VisibilityState.Gone,
                    LinksClickable = textContains.CheckIfTextContains(App.GetResString(new TextResourceApp(answerKey)), TextContainsInspectionType.MAILTO_OR_http).Item1,
                    TitleFont = new Font() { FontSize = FontSize.FontSize_16_Content, FontWeight = FontWeight.Regular },
                    TitleFontOpened = new Font() { FontSize = FontSize.FontSize_16_Content, FontWeight = FontWeight.Bold },
                    ShowDivider = true,
                });
            }

            return items;
        }
    }
}
