namespace Ralranor.App.Core.Architecture
{
    /// <summary>
    /// Id used by UI test automation
    /// </summary>
    public interface IUITestAutomationId
    {
        /// <summary>
        /// Gets the name of the id
        /// </summary>
        string Name { get; }
    }
}
