/*
 * Forced app update view model that keeps the behavior of ForceAppUpdateViewModel and only
 * overrides TopImage with a Norravia image resource.
 */
using Ralranor.App.Norravia.Theme;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;

namespace Ralranor.App.Norravia.ViewModels
{
    public class NorraviaForceAppUpdateViewModel : ForceAppUpdateViewModel, INorraviaForceAppUpdateViewModel
    {
        #region Constructor
        /// <summary>
        /// Passes every dependency straight to the base constructor and keeps no state of its own.
        /// </summary>
        public NorraviaForceAppUpdateViewModel(ICoreApp coreApp, IAppStoreHelper appStoreHelper, IPlatformService platformService) : base(coreApp, appStoreHelper, platformService)
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Reads NorraviaImageRessource.IMG_FORCE_APP_UPDATE on every access instead of storing it.
        /// </summary>
        public override IImage TopImage => NorraviaImageRessource.IMG_FORCE_APP_UPDATE;
        #endregion
    }
}
