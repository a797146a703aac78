/*
 * Contract for a customer notification dialog that SetNotification fills from an
 * ICustomerNotification. It exposes a title and text, plus up to three buttons (ok, deny and
 * link), each with a caption, colours, visibility and a command. It also carries automation ids
 * for UI tests and a separate close command.
 */
namespace Ralranor.App.Common.ViewModels
{
    using Ralranor.App.Core.Architecture;
    using Ralranor.App.Core.Contracts;
    using Ralranor.App.Core.Utilities;
    using Ralranor.App.Module.VasWebApi.Models.Information;

    public interface ICustomerNotificationViewModel : IViewModel
    {
        public bool DialogClosableWithoutButtonClick { get; }

        public string MessageTitle { get; }

        public string MessageText { get; }

        string OkButtonText { get; }

        string CustomerNotificationOkButtonAutomationId { get; }

        string CustomerNotificationDenyButtonAutomationId { get; }

        string CustomerNotificationScreenTestAutomationId { get; }

        string DenyButtonText { get; }

        /// <summary>
        /// The link caption is the only settable member, so it can still be changed after
        /// SetNotification.
        /// </summary>
        string? LinkButtonText { get; set; }

        /// <summary>
        /// Colours here are nullable ints, not IColor values like elsewhere in these view models.
        /// </summary>
        int? BackgroundColor { get; }

        public int? PositiveButtonBackgroundColor { get; }

        public int? NegativeButtonBackgroundColor { get; }

        public int? PositiveButtonTitleColor { get; }

        public int? NegativeButtonTitleColor { get; }

        public VisibilityState OkButtonVisibilityState { get; }

        public VisibilityState DenyButtonVisibilityState { get; }

        public VisibilityState LinkButtonVisibilityState { get; }

        public ICommand OkCommand { get; }

        public ICommand DenyCommand { get; }

        public ICommand ShowLinkCommand { get; }

        public ICommand CloseDialogCommand { get; }

        void SetNotification(ICustomerNotification notification);
    }
}
