using System;
using Microsoft.Extensions.DependencyInjection;
using Ralranor.App.Common.Enquiry.Contracts;
using Ralranor.App.Common.Enquiry.Droid.Services.Subscriptions;
using Ralranor.App.Common.Enquiry.Droid.Views;
using Ralranor.App.Common.Enquiry.ViewModels;
using Ralranor.App.Core.Architecture;

namespace Ralranor.App.Common.Enquiry.Droid.Settings
{
    /// <summary>
    /// Setup of the enquiry's Android side, beside <see cref="Enquiry.Settings.CommonEnquiryInitialization"/>:
    /// the connection subscriptions run as scheduled jobs, and the request parameter dialogs get
    /// their own views.
    /// </summary>
    public static class CommonEnquiryDroidInitialization
    {
        /// <summary>
        /// Registers the Android subscription service with the head's notification resources (its
        /// texts, icons and the activity a notification opens), made when first resolved, so that
        /// the texts can come from the loaded resources.
        /// </summary>
        public static void Initialize(IServiceCollection services, Func<IServiceProvider, AndroidSubscriptionNotificationResources> subscriptionNotificationResources)
        {
            services.AddSingleton(subscriptionNotificationResources);
            services.AddSingleton<IConnectionSubscriptionService, AndroidConnectionSubscriptionService>();
        }

        /// <summary>
        /// Shows the single and multiple choice request parameter dialogs in their own views, which
        /// only a choice closes.
        /// </summary>
        public static void InitializePresenter(Presenter presenter)
        {
            presenter.AddModelToViewAssociation<IBaseSingleRequestParamSelectionViewModel, ListSelectionDialogSingleRequestParamView>();
            presenter.AddModelToViewAssociation<IBaseMultipleChoiceRequestParamSelectionViewModel, ListSelectionDialogMultipleChoiceRequestParamView>();
        }
    }
}
