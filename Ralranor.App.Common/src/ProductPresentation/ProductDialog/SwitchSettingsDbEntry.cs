namespace Ralranor.App.Common.ProductPresentation.ProductDialog
{
  using Ralranor.Api.Core.Contracts;

  /// <summary>
  /// Key-value entry remembering, per user, whether this dialog should be skipped.
  /// </summary>
  public class SwitchSettingsDbEntry : IKeyValueDatabaseEntry
  {
    /// <summary>
    /// The user who saved the setting. 
    /// </summary>
    public string User { get; set; }

    /// <summary>
    /// A flag if the user wants to see this dialog again
    /// </summary>
    public bool DontShowAgain { get; set; }
  }
}
