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
        Contacts,
        // The access control (011) tracks the authentication it asks for before a ticket is
        // bought or activated: the buy's touch-ID authentication.
        LowerAuthentication = TouchIdAuthentication,

        // Names the core services (011) and the 007 pin service track the same popups by.
        Camera = PermissionCameraPopup,
        Gps = PermissionGpsPopup,
        FingerPrintAlert = MessageUseTouchId,
        FingerPrintSetup = SetupTouchIdAuthentication,
        P2SetupPin = MessageCreatePin,
        ModalPage = MessageCreatePin,
        // Name the PIN setup screen (007) tracks the repeat step by; alias of RepeatPin.
        PinVerification = RepeatPin,
        // Names the brand's page association (005) and its screens use.
        LocationPermission = PermissionGpsPopup,
        NotificationPermission = PermissionNotificationPopup,
        CameraPermission = PermissionCameraPopup,
        PinRepeat = RepeatPin,
        EmailSent = MessageRegistrationEmailSend,
        PinSet = MessageCreatePin,
        NoteUseTouchID = MessageUseTouchId,
        BuyTouchIDAuth = TouchIdAuthentication,
        PayTouchIDAuth = SetupTouchIdAuthentication,
        // The registration success message (MyNorravia, login registration) is the e-mail-sent note.
        SignOut = MessageRegistrationEmailSend,
        LoginRegistration = MessageRegistrationEmailSend,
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
        Restricted,
        // Names the brand's start command (005) reads; aliases share the value of the member they name.
        AUTHORIZED = Authorized,
        DENIED = Denied,
        NOT_DECIDED = NotDetermined,
    }
}
