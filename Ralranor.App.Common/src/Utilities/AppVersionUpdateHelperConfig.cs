namespace Ralranor.App.Common.Utilities
{
    using System;

    using Ralranor.App.Common.ViewModels;

    /// <summary>
    ///     The App version update helper configuration.
    /// </summary>
    public class AppVersionUpdateHelperConfig
    {
        /// <summary>
        ///     Gets or sets for creating the force app update viewmodel.
        /// </summary>
        public Func<ForceAppUpdateViewModel> CreateForceAppUpdateViewModel { get; set; }
    }
}
