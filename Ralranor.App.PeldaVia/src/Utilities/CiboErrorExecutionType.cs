namespace Ralranor.App.PeldaVia.Utilities
{
    /// <summary>
    /// How an error is presented to the user. None means it is not shown.
    /// </summary>
    public enum CiboErrorExecutionType
    {
        None,
        InfoDialog,
        Alert,
        // Names the Dordalio screens use: with Immediately the config opens no overlay of
        // its own; both are shown as an alert.
        Immediately,
        DismissOnError,

        // Aliases share the value of the member they name.
        Silent = None,
        Popup = Alert,
    }
}
