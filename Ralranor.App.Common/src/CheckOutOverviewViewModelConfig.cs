/*
 * Carries the title, header and detail texts and the close image that
 * CheckOutOverviewViewModel.Setup copies onto the overview dialog.
 */
using Ralranor.App.Core.Contracts.UserInterface.Style;

namespace Ralranor.App.Common
{
    public class CheckOutOverviewViewModelConfig
    {
        public string TitleText { get; set; }
        public string HeaderText { get; set; }
        public string Detailtext { get; set; }
        public IImage CloseImage { get; set; }
    }
}
