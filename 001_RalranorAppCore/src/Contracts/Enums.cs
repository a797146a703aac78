namespace Ralranor.App.Core.Contracts
{
    /// <summary>
    /// Pages without a presentation of their own, such as popups, are tracked through these values.
    /// </summary>
    public enum SpecialPageTrackType
    {
        PermissionGpsPopup,
        PermissionNotificationPopup,
        PermissionCameraPopup,
        RepeatPin,
        MessageRegistrationEmailSend,
        MessageCreatePin,
        MessageUseTouchId,
        TouchIdAuthentication,
        SetupTouchIdAuthentication,
        Camera,
        Contacts,
        FingerPrintAlert,
        FingerPrintSetup,
        Gps,
        LowerAuthentication,
        P2SetupPin,
        // Names the 007 pin service (Services/AuthenticationServices/BasePinService) uses.
        ModalPage,
        // Name the PIN setup screen (007) tracks the repeat step by; alias of RepeatPin.
        PinVerification = RepeatPin
    }

    /// <summary>
    /// Mirrors the four system tracking consent states; NotDetermined means the user has not been
    /// asked yet.
    /// </summary>
    public enum TrackingAuthorizationStatus
    {
        Authorized,
        Denied,
        NotDetermined,
        Restricted
    }
}
