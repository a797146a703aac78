/*
 * Builds the four filter rows (interchanges, walking speed, accessibility obstacles, means of
 * transport) shown for a trip enquiry from one RequestParams object. Each row carries the current
 * value as display text and an async action. Running an action turns the config's allowed values
 * into choice items and resolves a single- or multiple-choice view model from the core app. It
 * then awaits that model as a dialog and writes the user's choice back into the same RequestParams
 * instance that built the row. The action returns the new display text, or null when no valid
 * choice came back; the row's own Value is not changed here.
 */
using Ralranor.TravelEnquiry;
using Ralranor.TravelEnquiry.Definitions;
using Ralranor.TravelEnquiry.Models;
using System.Linq;
using Ralranor.App.Common.Enquiry.Configs;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Storage.DataSources;
using System.Collections.Generic;
using Ralranor.App.Common.Enquiry.Models;
using Ralranor.App.Common.Enquiry.ViewModels;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Common.Theme;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.UITest.Shared;

namespace Ralranor.App.Common.Enquiry.Utilities
{
    public class DefaultRequestParamsSelectionHelper
    {
        private readonly ICoreApp _coreApp;
        private readonly IPresenter _presenter;
        private readonly IResourcesCacheService _resourcesCacheService;
        private readonly CommonEnquiryRequestParameterFilterConfig _config;
        /// <summary>
        /// Turns parameter values (ints, enums and lists of enums) into display strings; built here
        /// from the same core app and resource cache rather than injected.
        /// </summary>
        private readonly RequestParameterStringMapping _stringMapping;


        public DefaultRequestParamsSelectionHelper(ICoreApp coreApp, IPresenter presenter, IResourcesCacheService resourcesCacheService, CommonEnquiryRequestParameterFilterConfig config)
        {
            _coreApp = coreApp;
            _presenter = presenter;
            _resourcesCacheService = resourcesCacheService;
            _config = config;
            _stringMapping = new RequestParameterStringMapping(coreApp, resourcesCacheService);
        }


        public IDataSource<object> GetDefaultRequestParamSelectionViewModelDataSource(RequestParams parameters)
        {
            // The order of this list is the order the rows appear in the returned data source.
            var list = new List<object>
            {
                GetMaxAmountOfChangesItem(parameters),
                GetWalkingSpeedItem(parameters),
                GetAccessibilityItem(parameters),
                GetMotItem(parameters),
            };
            return new InMemoryDataSource<object>(list);
        }

        private string GetResString(ITextResource resEnum)
        {
            return _resourcesCacheService.GetResString(resEnum);
        }


        private RequestParamsSelectionModel GetMaxAmountOfChangesItem(RequestParams parameters)
        {
            var title = GetResString(Text.ENQUIRY_FILTER_INTERCHANGES_TITLE);
            // The same title goes into both the row and its action, so the dialog header matches
            // the row that opened it.
            return new RequestParamsSelectionModel(title, GetMaxAmountOfChangesAction(title, parameters), CommonImageRessource.ICON_ARROW_RIGHT)
            {
                Value = _stringMapping.GetText(parameters.MaxInterchanges)
            };
        }

        private RequestParamsSelectionModel GetWalkingSpeedItem(RequestParams parameters)
        {
            var title = GetResString(Text.ENQUIRY_FILTER_WALKINGSPEED_TITLE);
            return new RequestParamsSelectionModel(title, GetWalkingSpeedAction(title, parameters), CommonImageRessource.ICON_ARROW_RIGHT)
            {
                Value = _stringMapping.GetText(parameters.WalkingSpeed)
            };
        }

        private RequestParamsSelectionModel GetAccessibilityItem(RequestParams parameters)
        {
            var title = GetResString(Text.ENQUIRY_FILTER_OBSTACLES_TITLE);
            return new RequestParamsSelectionModel(title, GetObstaclesAction(title, parameters), CommonImageRessource.ICON_ARROW_RIGHT)
            {
                Value = _stringMapping.GetText(parameters.Obstacles)
            };
        }

        private RequestParamsSelectionModel GetMotItem(RequestParams parameters)
        {
            var title = GetResString(Text.ENQUIRY_FILTER_MEANS_OF_TRANSPORTS_TITLE);
            return new RequestParamsSelectionModel(title, GetMotAction(title, parameters), CommonImageRessource.ICON_ARROW_RIGHT)
            {
                Value = _stringMapping.GetText(parameters.IncludedMoT)
            };
        }

        /// <summary>
        /// The delegate captures the caller's parameters object, so a later invocation reads its
        /// current MaxInterchanges and writes the choice straight back into it.
        /// </summary>
        private System.Func<System.Threading.Tasks.Task<string>> GetMaxAmountOfChangesAction(string title, RequestParams parameters)
        {
            return async () =>
            {
                // Each config value becomes one choice with a test id of "action_" plus the value;
                // for example, 2 gives "action_2".
                var items = _config.MaxInterchangesValues.Select(item =>
                    new SingleRequestParamsSelectionModel(
                        item,
                        new UITestAutomation.Id("action_" + item.ToString()),
                        _stringMapping.GetText(item))).ToList();

                // If no item holds the current MaxInterchanges, FirstOrDefault yields null and
                // IndexOf returns -1, because no item is null. For example, allowed values 0, 1, 2
                // with a current value of 5 give -1.
                var selectedItemIndex = items.IndexOf(items.FirstOrDefault(item => item.Item is int i && i == parameters.MaxInterchanges));
                // A -1 index falls back to the first item, so some entry is always preselected
                // when the list is not empty.
                selectedItemIndex = selectedItemIndex == -1 ? 0 : selectedItemIndex;
                IBaseSingleRequestParamSelectionViewModel selectionVm = _coreApp.GetService<IBaseSingleRequestParamSelectionViewModel>();
                selectionVm.Items = new InMemoryDataSource<SingleRequestParamsSelectionModel>(items);
                selectionVm.TestAutomationId = UITestAutomation.SelectMaxAmountOfChangesView.View;
                selectionVm.SelectedValueIndex = selectedItemIndex;
                selectionVm.Title = title;
                // Everything below runs only after the dialog has closed.
                await _presenter.PresentDialogAsync(selectionVm);

                // A null selection or a non-int Item leaves MaxInterchanges unchanged and yields
                // null.
                if (selectionVm.SelectedValue?.Item is int selectedValue)
                {
                    parameters.MaxInterchanges = selectedValue;
                    return selectionVm.SelectedValue?.VisibleString;
                }
                return null;
            };
        }

        private System.Func<System.Threading.Tasks.Task<string>> GetWalkingSpeedAction(string title, RequestParams parameters)
        {
            return async () =>
            {
                var items = _config.WalkingSpeedValues.Select(item =>
                    new SingleRequestParamsSelectionModel(item,
                        new UITestAutomation.Id("action_" + item.ToString()),
                        _stringMapping.GetText(item))).ToList();

                // Same lookup and first-item fallback as the interchange action, comparing
                // WalkingSpeedEnum values instead of ints.
                var selectedItemIndex = items.IndexOf(items.FirstOrDefault(item => item.Item is WalkingSpeedEnum i && i == parameters.WalkingSpeed));
                selectedItemIndex = selectedItemIndex == -1 ? 0 : selectedItemIndex;
                IBaseSingleRequestParamSelectionViewModel selectionVm = _coreApp.GetService<IBaseSingleRequestParamSelectionViewModel>();
                selectionVm.Items = new InMemoryDataSource<SingleRequestParamsSelectionModel>(items);
                selectionVm.TestAutomationId = UITestAutomation.SelectWalkingSpeedView.View;
                selectionVm.SelectedValueIndex = selectedItemIndex;
                selectionVm.Title = title;
                await _presenter.PresentDialogAsync(selectionVm);

                // The cast below runs only once Item is confirmed to be a defined WalkingSpeedEnum
                // value; otherwise WalkingSpeed is left unchanged and null is returned.
                if (selectionVm.SelectedValue is SingleRequestParamsSelectionModel selectedValue &&
                    System.Enum.IsDefined(typeof(WalkingSpeedEnum), selectedValue.Item))
                {
                    parameters.WalkingSpeed = (WalkingSpeedEnum)selectedValue.Item;
                    return selectionVm.SelectedValue?.VisibleString;
                }
                return null;
            };
        }

        private System.Func<System.Threading.Tasks.Task<string>> GetObstaclesAction(string title, RequestParams parameters)
        {
            return async () =>
            {
                // Each allowed obstacle is pre-ticked when the current Obstacles list already
                // contains it, and its test id is the enum member name.
                var items = _config.ObstacleValues.Select(item =>
                    new MultipleChoiceRequestParamsSelectionModel(item,
                        parameters.Obstacles.Contains(item), new UITestAutomation.Id(System.Enum.GetName(typeof(ObstacleEnum), item)),
                        _stringMapping.GetText(item))).ToList();

                IBaseMultipleChoiceRequestParamSelectionViewModel selectionVm = _coreApp.GetService<IBaseMultipleChoiceRequestParamSelectionViewModel>();
                selectionVm.Items = new InMemoryDataSource<MultipleChoiceRequestParamsSelectionModel>(items);
                selectionVm.TestAutomationId = UITestAutomation.SelectObstacleView.View;
                selectionVm.Title = title;
                selectionVm.SubTitle = GetResString(Text.ENQUIRY_FILTER_MULTIPLECHOICE_INFO);
                await _presenter.PresentDialogAsync(selectionVm);

                var selectedValue = selectionVm.SelectedValues;
                // TrueForAll is true for an empty list, so clearing every tick stores an empty
                // Obstacles list and returns the text for an empty selection.
                if (selectedValue != null &&
                    selectedValue.TrueForAll(item => System.Enum.IsDefined(typeof(ObstacleEnum), item.Item)))
                {
                    var selectedObstacles = selectedValue.Select(item => item.Item).Cast<ObstacleEnum>().ToList();
                    // The whole Obstacles list is replaced, so any obstacle not offered by the
                    // config is dropped.
                    parameters.Obstacles = selectedObstacles;
                    return _stringMapping.GetText(selectedObstacles);
                }
                return null;
            };
        }

        private System.Func<System.Threading.Tasks.Task<string>> GetMotAction(string title, RequestParams parameters)
        {
            return async () =>
            {
                var items = _config.IncludedMotValues.Select(item =>
                    new MultipleChoiceRequestParamsSelectionModel(item,
                        parameters.IncludedMoT.Contains(item), new UITestAutomation.Id(System.Enum.GetName(typeof(MoTTypeEnum), item)),
                        _stringMapping.GetText(item))).ToList();

                IBaseMultipleChoiceRequestParamSelectionViewModel selectionVm = _coreApp.GetService<IBaseMultipleChoiceRequestParamSelectionViewModel>();
                selectionVm.Items = new InMemoryDataSource<MultipleChoiceRequestParamsSelectionModel>(items);
                selectionVm.TestAutomationId = UITestAutomation.SelectMeansOfTransportView.View;
                selectionVm.Title = title;
                selectionVm.SubTitle = GetResString(Text.ENQUIRY_FILTER_MEANS_OF_TRANSPORTS_INFO);
                await _presenter.PresentDialogAsync(selectionVm);

                var selectedValue = selectionVm.SelectedValues;
                if (selectedValue != null &&
                    selectedValue.TrueForAll(item => System.Enum.IsDefined(typeof(MoTTypeEnum), item.Item)))
                {
                    var selectedMoTs = selectedValue.Select(item => item.Item).Cast<MoTTypeEnum>().ToList();
                    // IncludedMoT is not replaced. Each mode offered by the config is included if
                    // ticked and excluded if not, and modes outside the config keep their state.
                    // For example, with offered modes A and B and only A ticked, A is included, B
                    // is excluded and any other mode stays as it was.
                    foreach (var selectableMoT in _config.IncludedMotValues)
                    {
                        if (selectedMoTs.Contains(selectableMoT))
                        {
                            parameters.IncludeMoT(selectableMoT);
                        }
                        else
                        {
                            parameters.ExcludeMoT(selectableMoT);
                        }
                    }
                    // The text is built from the ticked modes only, not from the full IncludedMoT
                    // after the update.
                    return _stringMapping.GetText(selectedMoTs);
                }
                return null;
            };
        }
    }
}
