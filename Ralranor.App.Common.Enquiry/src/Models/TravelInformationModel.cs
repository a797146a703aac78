/*
 * Display model for one travel information notice. The constructor decides once whether the
 * content goes to a web view or a plain text view, and prepares the validity captions and dates;
 * the properties then only read these results. Content counts as HTML when HasHtmlTags finds tags
 * or, failing that, when it holds an entity pattern. The two view visibilities are always
 * opposite.
 */
namespace Ralranor.App.Common.Enquiry.Models
{
    using System;
    using System.Text.RegularExpressions;
    using Ralranor.Api.Core.Utilities;
    using Ralranor.App.Common.Theme;
    using Ralranor.App.Core.Architecture;
    using Ralranor.App.Core.Contracts;
    using Ralranor.App.Core.Extensions;
    using Ralranor.App.Core.Utilities;
    using Ralranor.App.Module.Ticketing;
    using Ralranor.App.UITest.Shared;
    using Ralranor.TravelEnquiry.Models;

    public class TravelInformationModel
    {
        private const string DateTimeStringFormat = "dd.MM.yyyy HH:mm";
        private readonly TravelInformation _model;
        private readonly bool _isHtmlContent;
        /// <summary>
        /// Matches an ampersand, any run of word characters and a semicolon: "A &amp;amp; B"
        /// matches, "A &amp; B" does not.
        /// </summary>
        private const string SpecialSignsRegex = @"&\w*;";

        public TravelInformationModel(ICoreApp coreApp, TravelInformation model)
        {
            _model = model;
            // Null content counts as plain text and skips the entity check, so the text view is
            // shown. The model itself must not be null.
            _isHtmlContent = _model.Content?.HasHtmlTags() ?? false;
            if (!_isHtmlContent && _model.Content != null)
            {
                // Content without tags but with entities such as "&amp;" or "&nbsp;" is also sent
                // to the web view, so the entities get decoded.
                var myRegex = new Regex(SpecialSignsRegex);
                _isHtmlContent = myRegex.IsMatch(_model.Content);
            }

            if (_model.AppliesFrom != null)
            {
                var fromDate = _model.AppliesFrom.GetValueOrDefault();
                // DateTime.MinValue and MaxValue count as no date: the caption and date stay null
                // and their visibilities collapse.
                if (fromDate != DateTime.MinValue && fromDate != DateTime.MaxValue)
                {
                    FromDescription = coreApp.GetService<IResourcesCacheService>().GetResString(Text.TRAVEL_INFORMATIONS_VALID_FROM);
                    // Custom format with the day first and 24-hour time; the colon follows the
                    // current culture's time separator.
                    FromDate = fromDate.ToString(DateTimeStringFormat);
                }
            }

            if (_model.AppliesUntil != null)
            {
                var untilDate = _model.AppliesUntil.GetValueOrDefault();
                if (untilDate != DateTime.MinValue && untilDate != DateTime.MaxValue)
                {
                    UntilDescription = coreApp.GetService<IResourcesCacheService>().GetResString(Text.TRAVEL_INFORMATIONS_VALID_TO);
                    UntilDate = untilDate.ToString(DateTimeStringFormat);
                }
            }

            TestAutomationId = new UITestAutomation.Id($"TravelInformation_{model.Title}");
        }

        public string Title => _model.Title;

        public string InformationText => _model.Content;

        public string FromDescription { get; }

        public string UntilDescription { get; }

        public string FromDate { get; }

        public string UntilDate { get; }

        public string TestAutomationId { get; set; }

        public VisibilityState WebViewVisibility => _isHtmlContent ? VisibilityState.Visible : VisibilityState.Collapsed;

        public VisibilityState TextViewVisibility => !_isHtmlContent ? VisibilityState.Visible : VisibilityState.Collapsed;

        public VisibilityState TitleVisibility => string.IsNullOrWhiteSpace(_model.Title) ? VisibilityState.Collapsed : VisibilityState.Visible;

        public VisibilityState FromDescriptionVisibility => string.IsNullOrWhiteSpace(FromDescription) ? VisibilityState.Collapsed : VisibilityState.Visible;

        public VisibilityState UntilDescriptionVisibility => string.IsNullOrWhiteSpace(
            UntilDescription) ? VisibilityState.Collapsed : VisibilityState.Visible;

        public VisibilityState FromDateVisibility => string.IsNullOrWhiteSpace(FromDate) ? VisibilityState.Collapsed : VisibilityState.Visible;

        public VisibilityState UntilDateVisibility => string.IsNullOrWhiteSpace(UntilDate) ? VisibilityState.Collapsed : VisibilityState.Visible;
    }
}
