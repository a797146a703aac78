namespace Ralranor.App.Core.DataBinding
{
    /// <summary>
    /// Turns raw binding declarations into Binding objects resolved against a view.
    /// </summary>
    public interface IBindingFactory
    {
        /// <summary>
        ///     Builds a single binding out of the passed binding declaration.
        /// </summary>
        /// <param name="rawDeclaration">Expects a binding declaration.</param>
        /// <param name="view">
        ///     A reference to the current view in which the binding shall be resolved. That is the source for all objects to be
        ///     bound.
        /// </param>
        /// <returns>An adequate Binding object.</returns>
        Binding CreateBinding(string rawDeclaration, object view);

        /// <summary>
        ///     Builds bindings out of the passed BindingsCollection
        /// </summary>
        Binding[] CreateBindings(BindingsCollection rawBindings);
    }
}
