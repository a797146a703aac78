/*
 * Shows the checkout types as a menu dialog and records which one the user picks. Setup must run
 * before the dialog is shown, because it installs the items, copies the config texts and close
 * image, and creates both commands. Choosing a SingleCheckOutTypeMenuItem stores its model in
 * SelectedType and dismisses the dialog. The back command clears SelectedType and dismisses it.
 * After the dialog closes, a null SelectedType means no choice was made.
 */
using System.Collections.Generic;
using System.Linq;
using Ralranor.App.Common.Theme;
using Ralranor.App.Common.ZCheckOutStuff.AuslagernTicketingService.TicketingServiceContracts;
using Ralranor.App.Common.ZCheckOutStuff.InCommonLassen.MenuItems;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Menus;
using AsyncCommand = Ralranor.App.Core.Architecture.Commands.AsyncCommand;

namespace Ralranor.App.Common.ZCheckOutStuff.InCommonLassen.ViewModel
{
    public class CheckOutOverviewViewModel : MenuViewModel, ICheckOutOverviewViewModel
    {
        private CheckOutOverviewViewModelConfig _config;

        /// <inheritdoc />
        public CheckOutOverviewViewModel(ICoreApp coreApp)
            : base(coreApp)
        {
        }

        /// <summary>
        /// This property is never assigned, so it stays false.
        /// </summary>
        public override bool IsUserDismissable { get; }
        public SingleCheckOutTypeModel SelectedType { get; private set; }
        public Core.Contracts.ICommand SelectItemCommand { get; private set; }

        public void Setup(CheckOutOverviewViewModelConfig config, List<MenuItem> items)
        {
            SetItems(items);
            _config = config;
                            
            Title = _config.TitleText;
            SelectItemCommand = new AsyncCommand(
                async (sender, param) =>
                {
                    // Only the first parameter counts. Anything that is not a
                    // SingleCheckOutTypeMenuItem is ignored, and the dialog stays open.
                    var firstParameter = param.FirstOrDefault() as SingleCheckOutTypeMenuItem;
                    if (firstParameter != null)
                    {
                        SelectedType = firstParameter.CheckOutTypeModel;
                        await Presenter.DismissDialogAsync(this);
                    }
                });

            BackImage = _config.CloseImage;
            BackCommand = new AsyncCommand(async () =>
            {
                SelectedType = null;
                await Presenter.DismissDialogAsync(this);
            });
            Header = _config.HeaderText;
            DetailText = _config.Detailtext;

            Config.TitleStyle = MenuViewModelTitleStyle.Large;
            Config.DetailColor = CommonColor.CheckOutOverviewDetail;
        }
    }
}
