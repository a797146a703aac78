/*
 * Read-only view of a notification shown to the customer. It carries the notification's texts,
 * display window, weblink, images, buttons, colours, and flags that steer when and how it appears.
 * Every member is a getter, so consumers only read it.
 */
namespace Ralranor.App.Module.VasWebApi.Models.Information
{
    public interface ICustomerNotification
    {
        string Language { get; }
        string GuidString { get; }
        /// <summary>
        /// The three times are plain strings rather than DateTime values, so any code comparing
        /// them has to parse them first.
        /// </summary>
        string TimeAddedOn_yyyyMMdd_HHmmss { get; }
        string TimeShowFrom_yyyyMMdd_HHmmss { get; }
        string TimeShowUntil_yyyyMMdd_HHmmss { get; }
        string TextTitle { get; }
        string TextContent { get; }
        string TextDoThisAction { get; }
        string TextActionNameOnAcknowledge { get; }
        string Weblink { get; }
        string WeblinkDescription { get; }
        bool IsShowWeblink { get; }
        bool IsShowTitleImage { get; }
        /// <summary>
        /// The images travel as Base64 text. Each one pairs with the IsShow flag just before it.
        /// </summary>
        string TitleImageBase64 { get; }
        bool IsShowContentImage { get; }
        string ContentImageBase64 { get; }
        string MinimumAppVersion { get; }
        bool IsInformAppDeprecation { get; }
        bool IsReshowOnAppRestart { get; }
        bool IsBrowseToLinkOnOk { get; }
        bool IsShowOnlyIfLoggedIn { get; }
        bool IsIgnore { get; }
        bool IsDoNotShow { get; }
        bool IsOkButton { get; }
        bool IsAcceptButton { get; }
        bool IsDenyButton { get; }
        bool IsLogoutOnDeny { get; }
        bool IsFullScreenNotifyInApp { get; }
        bool IsLocalPushNotificationThatOpensApp { get; }
        bool IsOpenTosOnAcknowledge { get; }
        bool IsOpenDpaOnAcknowledge { get; }
        /// <summary>
        /// The colours are nullable ints, so a notification may leave any of them unset.
        /// </summary>
        int? NotificationBackgroundColor { get; }
        int? PositiveButtonBackgroundColor { get; }
        int? PositiveButtonTitleColor { get; }
        int? NegativeButtonBackgroundColor { get; }
        int? NegativeButtonTitleColor { get; }
        string DenyButtonText { get; }
        string CancelButtonText { get; }
    }
}
