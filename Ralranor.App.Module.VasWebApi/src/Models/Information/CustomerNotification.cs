/*
 * Serializable notification record implementing ICustomerNotification. It holds texts, an optional
 * link, base64 images, a display window, button and colour settings, and flags for when and how
 * the notification appears. Platform and Type carry a Json.NET JsonProperty attribute that names
 * TolerantEnumConverter as their item converter.
 */
using Newtonsoft.Json;
using Ralranor.App.Module.VasWebApi.Contracts;

namespace Ralranor.App.Module.VasWebApi.Models.Information
{
    public class CustomerNotification: ICustomerNotification
    {

        #region ICustomerNotification behind the service interface - path "*/customerNotification"

        public string Language { get; set; }

        public string GuidString { get; set; }
        /// <summary>
        /// The three time values are stored as text, not DateTime. The suffix in each name gives
        /// the pattern, and this class does not parse or check it.
        /// </summary>
        public string TimeAddedOn_yyyyMMdd_HHmmss { get; set; }
        public string TimeShowFrom_yyyyMMdd_HHmmss { get; set; }
        public string TimeShowUntil_yyyyMMdd_HHmmss { get; set; }

        public string TextTitle { get; set; }
        public string TextContent { get; set; }
        public string TextDoThisAction { get; set; }
        public string TextActionNameOnAcknowledge { get; set; }

        public string Weblink { get; set; }
        public string WeblinkDescription { get; set; }
        public bool IsShowWeblink { get; set; }
        public bool IsShowTitleImage { get; set; }
        /// <summary>
        /// Image content is carried as a base64 string. This class does not decode it.
        /// </summary>
        public string TitleImageBase64 { get; set; }
        public bool IsShowContentImage { get; set; }
        public string ContentImageBase64 { get; set; }

        /// <summary>
        /// A plain string, so anyone ordering app versions against it has to parse it first.
        /// </summary>
        public string MinimumAppVersion { get; set; }
        public bool IsInformAppDeprecation { get; set; }
        public bool IsReshowOnAppRestart { get; set; }

        public bool IsBrowseToLinkOnOk { get; set; }

        public bool IsShowOnlyIfLoggedIn { get; set; }
        public bool IsIgnore { get; set; }

        public bool IsDoNotShow { get; set; }

        public bool IsOkButton { get; set; }

        public bool IsAcceptButton { get; set; }

        public bool IsDenyButton { get; set; }

        public bool IsLogoutOnDeny { get; set; }

        public bool IsFullScreenNotifyInApp { get; set; }

        public bool IsLocalPushNotificationThatOpensApp { get; set; }

        /// <summary>
        /// Open Terms of use automatically on acknowledge of the dialog
        /// </summary>
        public bool IsOpenTosOnAcknowledge { get; set; }

        /// <summary>
        /// Open DPA/Privacy screen automatically on acknowledge of the dialog
        /// </summary>
        public bool IsOpenDpaOnAcknowledge { get; set; }

        /// <summary>
        /// Colours are nullable ints, so null means not set, which is distinct from 0.
        /// </summary>
        public System.Int32? NotificationBackgroundColor { get; set; }
        public System.Int32? PositiveButtonBackgroundColor { get; set; }
        public System.Int32? PositiveButtonTitleColor { get; set; }
        public System.Int32? NegativeButtonBackgroundColor { get; set; }
        public System.Int32? NegativeButtonTitleColor { get; set; }

        public string DenyButtonText { get; set; }
        public string CancelButtonText { get; set; }

        #region ICustomerNotification vater class behind - Nummern der Entitäten sind nach POFile-Prinzip fest

        /// <summary>
        /// Android=1, Ios=2, Android&Ios=3
        /// </summary>
        [JsonProperty(ItemConverterType = typeof(TolerantEnumConverter))]
        public NotificationPlatform Platform { get; set; }

        /// <summary>
        /// A second set of link fields next to Weblink, WeblinkDescription and IsShowWeblink. Each
        /// set is independent of the other, and this class does nothing to tie them together.
        /// </summary>
        public string LinkUrl { get; set; }
        public string LinkText { get; set; }
        public bool IsShowLinkButton { get; set; }

        /// <summary>
        /// All=1, Legal=2, Action=3, News=4
        /// </summary>
        [JsonProperty(ItemConverterType = typeof(TolerantEnumConverter))]
        public NotificationTypes Type { get; set; }

        #endregion

        #endregion
    }
}
