/*
 * Drives a customer notification dialog whose text, button labels, button visibility and colors
 * come from an ICustomerNotification passed to SetNotification. That call must come before the
 * color properties or the link command are used, since they read the stored notification through
 * the null-forgiving operator. The OK and deny commands only dismiss the dialog, and the link
 * command opens the notification's web link in the browser. Closing without a button dismisses
 * only when SetNotification has marked the dialog as closable that way.
 */
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.VasWebApi.Models.Information;
using Ralranor.App.UITest.Shared;
using static Ralranor.App.UITest.Shared.UITestAutomation;
using Xamarin.Essentials;

namespace Ralranor.App.Common.ViewModels
{
    /// <summary>
    /// View model for <see cref="CustomerNotificationView"/>.
    /// </summary>
    /// <seealso cref="ViewModel" uses ICustomerNotification/>
    public class CustomerNotificationViewModel : ViewModel, ICustomerNotificationViewModel
    {
        /// <summary>
        /// The notification model.
        /// </summary>
        private ICustomerNotification? _notificationModel;

        // ***** constructor *****
        public CustomerNotificationViewModel(ICoreApp coreApp)
            : base(coreApp)
        {
            // clicked ok
            OkCommand = new AsyncCommand(this, async () =>
            {
                await Presenter.DismissDialogAsync(this);
            });

            // clicked deny
            DenyCommand = new AsyncCommand(this, async () =>
            {
                await Presenter.DismissDialogAsync(this);
            });
            
            // show link
            ShowLinkCommand = new AsyncCommand(this, async () =>
            {
                await Browser.OpenAsync(_notificationModel!.Weblink);
            });

            // close dialog
            CloseDialogCommand = new AsyncCommand(async () => 
            {
                // A close request without a button does nothing unless
                // SetDialogCloseableWithoutButtonClick has set the flag, so otherwise the dialog
                // stays until one of its buttons is pressed.
                if (DialogClosableWithoutButtonClick)
                {
                    await Presenter.DismissDialogAsync(this);
                }
            });
            
        }
        // ***** properties *****
        public override bool IsUserDismissable { get; }
        public bool DialogClosableWithoutButtonClick { get; private set; }
        public string? MessageTitle { get; private set; }
        public string? MessageText { get; private set; }
        public string? OkButtonText { get; private set; }
        public string CustomerNotificationOkButtonAutomationId => CustomerNotificationView.CustomerNotificationOkButtonAutomationId;
        public string CustomerNotificationDenyButtonAutomationId => CustomerNotificationView.CustomerNotificationDenyButtonAutomationId;
        public string CustomerNotificationScreenTestAutomationId => CustomerNotificationView.CustomerNotificationScreenTestAutomationId;

        public string? DenyButtonText { get; private set; }
        public string? LinkButtonText { get; set; }
        public int? BackgroundColor => _notificationModel!.NotificationBackgroundColor;
        public int? PositiveButtonBackgroundColor => _notificationModel!.PositiveButtonBackgroundColor;
        public int? NegativeButtonBackgroundColor => _notificationModel!.NegativeButtonBackgroundColor;
        public int? PositiveButtonTitleColor => _notificationModel!.PositiveButtonTitleColor;
        public int? NegativeButtonTitleColor => _notificationModel!.NegativeButtonTitleColor;

        public VisibilityState OkButtonVisibilityState { get; private set; }
        public VisibilityState DenyButtonVisibilityState { get; private set; }
        public VisibilityState LinkButtonVisibilityState { get; private set; }
        public ICommand OkCommand { get; }
        public ICommand DenyCommand { get; }
        public ICommand ShowLinkCommand { get; }
        public ICommand CloseDialogCommand { get; }

        // ***** methods *****
        /// <summary>
        /// Sets the model.<see cref="ICustomerNotification"/>
        /// </summary>
        /// <param name="notification">View Model.<see cref="ICustomerNotification"/></param>
        public void SetNotification(ICustomerNotification notification)
        {
            // show notification text
            _notificationModel = notification;

            this.MessageTitle = notification.TextTitle;
            // Line breaks arrive as the two-character sequence backslash n, which is turned into
            // the platform newline; a null text becomes an empty string.
            this.MessageText = (notification.TextContent?.Replace("\\n", System.Environment.NewLine)) ?? "";
      

            // notification has accept button for subscription process
            if (notification.IsAcceptButton)
            {
                // The accept variant takes precedence: when IsAcceptButton is true, IsOkButton is
                // not checked. In both OK-style branches the deny label is the notification's
                // DenyButtonText if it holds non-blank text, else the localized deny string.
                OkButtonText = GetResString(Module.Ticketing.Text.ACCEPT);
                OkButtonVisibilityState = VisibilityState.Visible;
                DenyButtonText = !string.IsNullOrWhiteSpace(notification.DenyButtonText) 
                                    ? notification.DenyButtonText 
                                    : GetResString(Module.Ticketing.Text.DENY);
            }
            // notification has no accept button for other payment process
            else
            {
                if (notification.IsOkButton)
                {
                    OkButtonText = GetResString(Module.Ticketing.Text.OK);
                    OkButtonVisibilityState = VisibilityState.Visible;
                    DenyButtonText = !string.IsNullOrWhiteSpace(notification.DenyButtonText) 
                                        ? notification.DenyButtonText 
                                        : GetResString(Module.Ticketing.Text.DENY);
                }
                else
                {
                    // With neither accept nor OK, the OK button is hidden and OkButtonText keeps
                    // whatever it held. The second button is labelled from CancelButtonText,
                    // falling back to the localized cancel string.
                    OkButtonVisibilityState = VisibilityState.Invisible;
                    DenyButtonText = !string.IsNullOrWhiteSpace(notification.CancelButtonText) 
                                        ? notification.CancelButtonText 
                                        : GetResString(Module.Ticketing.Text.CANCEL);
                }
            }

            // Deny visibility depends only on IsDenyButton, not on the branch above, so the label
            // chosen there shows only when this flag is true.
            DenyButtonVisibilityState = notification.IsDenyButton ? VisibilityState.Visible : VisibilityState.Invisible;

            LinkButtonText = notification.WeblinkDescription;
            LinkButtonVisibilityState = notification.IsShowWeblink ? VisibilityState.Visible : VisibilityState.Invisible;

            SetDialogCloseableWithoutButtonClick(notification);
        }

        /// <summary>
        /// Marks the dialog closable without a button in three cases: an OK-style button without
        /// the deny button, the deny button without an OK-style button, or neither button with the
        /// web link shown. OK plus deny matches no case, and neither does no buttons with no link.
        /// The flag is only ever set to true here, so an unmatched case keeps its current value.
        /// </summary>
        private void SetDialogCloseableWithoutButtonClick(ICustomerNotification notification)
        {
            var hasOkButton = notification.IsOkButton || notification.IsAcceptButton;
            if (hasOkButton && !notification.IsDenyButton)
            {
                DialogClosableWithoutButtonClick = true;
                return;
            }

            if (!hasOkButton && notification.IsDenyButton)
            {
                DialogClosableWithoutButtonClick = true;
                return;
            }

            if (!hasOkButton && !notification.IsDenyButton && notification.IsShowWeblink)
            {
                DialogClosableWithoutButtonClick = true;
                return; 
            }
        }
    }
}
