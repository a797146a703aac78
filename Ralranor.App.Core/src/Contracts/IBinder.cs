namespace Ralranor.App.Core.Contracts
{
    /// <summary>
    /// Binder.
    /// </summary>
    public interface IBinder
    {
        /// <summary>
        /// Unbinds.
        /// </summary>
        void Unbind();
    }

    /// <summary>
    /// Binder for single items.
    /// </summary>
    public interface IItemBinder : IBinder
    {
        /// <summary>
        /// Binds the given item.
        /// </summary>
        /// <param name="item">Item.</param>
        void Bind<T>(T item) where T : class;
    }

    /// <summary>
    /// Binder for models.
    /// </summary>
    public interface IModelBinder : IBinder
    {
        /// <summary>
        /// Binds.
        /// </summary>
        void Bind();
    }
}
