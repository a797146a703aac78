/*
 * Holds the active and inactive icon images and the text resource that together configure a tab.
 */
namespace Ralranor.App.Common.ViewModels.TabViewModel {
    using Ralranor.App.Core.Contracts.UserInterface.Style;
    using Ralranor.Api.Core.Contracts;

    public class TabViewModelConfig {
        public IImage TabIconActiveImage { get; set; }

        public IImage TabIconInactiveImage { get; set; }

        public ITextResource TabText { get; set; }
    }
}
