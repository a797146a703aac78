namespace Ralranor.App.Common.ViewModels
{
    using Ralranor.App.Core.Architecture;

    /// <summary>
    /// Used to recreate ForgotPasswordViewModel on language change.
    /// </summary>
    public interface IForgotPasswordViewModelFactory
    {
        /// <summary>
        /// Creates a new instance of <see cref="IForgotPasswordViewModel"/>.
        /// </summary>
        /// <param name="coreApp">The core app instance.</param>
        /// <returns>Created instance.</returns>
        public IForgotPasswordViewModel Create(ICoreApp coreApp);
    }
}
