/*
 * Display model for a transfer between legs. It keeps the scheduled and estimated transition times
 * as given strings. It shows the estimated one when it is not blank, otherwise the scheduled one,
 * each with its own description resource. Services are fetched from the app on each property read
 * rather than held.
 */
namespace Ralranor.App.Common.Enquiry.Models
{
    using Ralranor.Api.Core.Contracts;
    using Ralranor.App.Common.Theme;
    using Ralranor.App.Core.Architecture;
    using Ralranor.App.Core.Contracts;
    using Ralranor.App.Core.Contracts.UserInterface.Style;
    using Ralranor.App.Core.Extensions;
    using Ralranor.App.Module.Ticketing;
    using Ralranor.TravelEnquiry.Definitions;

    public class TransitionTimeModel
    {
        private readonly ICoreApp _coreApp;

        public TransitionTimeModel(ICoreApp coreApp, string scheduledTransitionTime, string estimatedTransitionTime)
        {
            _coreApp = coreApp;
            ScheduledTransitionTime = scheduledTransitionTime;
            EstimatedTransitionTime = estimatedTransitionTime;
        }

        public string ScheduledTransitionTime { get; }

        public string EstimatedTransitionTime { get; }

        /// <summary>
        /// The chosen description resource serves as the format string, with the time as its only
        /// argument. Value and description use the same blank test, so a whitespace-only estimate
        /// falls back to the scheduled pair.
        /// </summary>
        public string TransitionTime =>
            string.Format(_coreApp.GetService<IResourcesCacheService>().GetResString(TransitionTimeDescription),
                !string.IsNullOrWhiteSpace(EstimatedTransitionTime) ? EstimatedTransitionTime : ScheduledTransitionTime);

        /// <summary>
        /// The converter is asked for the UnknownOrAll mode every time, so the icon never depends on
        /// the actual legs.
        /// </summary>
        public IImage ModeOfTransportImage => (IImage)_coreApp.GetService<ITypeConverter>()
            .ConvertType(typeof(MoTTypeEnum), typeof(IImage), MoTTypeEnum.UnknownOrAll);

        public IColor ModeOfTransportImageColor => CommonColor.EnquiryConnectionDetailModeOfTransportImage;

        public ITextResource ScheduledTransitionTimeDescription => Text.ENQUIRY_SCHEDULED_TRANSITION_TIME_DESCRIPTION;

        public ITextResource EstimatedTransitionTimeDescription => Text.ENQUIRY_ESTIMATED_TRANSITION_TIME_DESCRIPTION;

        public ITextResource TransitionTimeDescription =>
            string.IsNullOrWhiteSpace(EstimatedTransitionTime) ? ScheduledTransitionTimeDescription : EstimatedTransitionTimeDescription;
    }
}
