/*
 * Holds the result of a single-choice list dialog: SelectItemCommand keeps the chosen
 * SingleRequestParamsSelectionModel in SelectedValue and then dismisses the dialog, so the value
 * is still available after the dialog closes.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.Ticketing;
using Ralranor.TravelEnquiry.Models;
using Ralranor.TravelEnquiry.Api.Contracts;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Common.Enquiry.Contracts;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Common.Enquiry.Models;

namespace Ralranor.App.Common.Enquiry.ViewModels
{
    public class BaseSingleRequestParamSelectionViewModel : ListSelectionDialogViewModel, IBaseSingleRequestParamSelectionViewModel
    {
        public SingleRequestParamsSelectionModel SelectedValue { get; private set; }

        public BaseSingleRequestParamSelectionViewModel(ICoreApp coreApp) : base(coreApp) {
            SelectItemCommand = new AsyncCommand(async (sender, parameters) =>
            {
                // Only the first command parameter counts; if it is missing or of another type,
                // SelectedValue keeps its earlier value (null if nothing was chosen) and the
                // dialog is dismissed anyway.
                if (parameters.FirstOrDefault() is SingleRequestParamsSelectionModel model)
                {
                    SelectedValue = model;
                }

                await Presenter.DismissDialogAsync(this);
            });
        }
    }
}
