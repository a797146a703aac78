namespace Ralranor.App.Core.Contracts
{
    /// <summary>
    /// Retrieves binding declarations of platform views
    /// </summary>
    public interface IPlatformBindingDeclarationRetriever
    {
        /// <summary>
        /// Gets the binding declaration of the given view
        /// </summary>
        /// <param name="view">View.</param>
        string GetBindingDeclaration(object view);
    }
}
