namespace Ralranor.App.Core.Contracts
{
    using Ralranor.App.Core.BaseTypes;

    /// <summary>
    /// Delegate for app state changes
    /// </summary>
    /// <param name="sender">Sender.</param>
    /// <param name="e">The event args.</param>
    public delegate void AppStateChangedEvent(object sender, AppStateChangedEventArgs e);
}
