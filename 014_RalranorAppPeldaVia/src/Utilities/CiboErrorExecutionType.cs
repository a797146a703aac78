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
    }
}
