/*
 * Lets the user edit the parameters of a ticket product item. Each public Select method first
 * checks whether the parameter is enabled. If it is, the method opens a matching dialog through
 * the presenter: a value list, a zone list or station search, a date, time or month picker, a
 * passenger form, a profile page or a ticket-holder overview. It then stores the chosen value on
 * the parameter's SelectedValue and mostly hands the product item to the product service for
 * re-evaluation or validation, in some paths followed by bundle and stripes re-evaluation. If the
 * parameter is disabled, an info dialog says it cannot be changed. While work runs, the edited
 * value's ValueAssigningInProgressVisibility is set to Visible, and it is set back to Hidden
 * afterwards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.Api.Core;
using Ralranor.Api.Core.Contracts;
using Ralranor.Api.Core.Extensions;
using Ralranor.App.Common.AuslagernTicketingModul;
using Ralranor.App.Common.Extensions;
using Ralranor.App.Common.ProductPresentation.Commands;
using Ralranor.App.Common.ProductPresentation.ProductDialog;
using Ralranor.App.Common.ProductPresentation.ProductDialog.TariffPointSelection;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Common.ProductPresentation.ProductParameter.TicketHolder;
using Ralranor.App.Common.Services;
using Ralranor.App.Common.SpecialTickets;
using Ralranor.App.Common.Theme;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.BaseTypes;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Core.InputValidation;
using Ralranor.App.Core.Logging;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using IStationParameter = Ralranor.App.Module.Ticketing.ProductParameter.IStationParameter;
using Ralranor.App.Module.Ticketing.Stations;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.UITest.Shared;

namespace Ralranor.App.Common.Commands
{
    /// <summary>
    /// Keeps only readonly dependencies. Everything a single edit needs, such as the dialog view
    /// model, the captured selection and the validation flags, lives in locals and closures of one
    /// Select call.
    /// </summary>
    public class ProductParameterCommands : IProductParameterCommands
    {
        /// <summary>
        /// Works as a service locator. Dialog view models, the ticketing and user services, the
        /// date picker and the platform service are resolved from it at the moment they are needed.
        /// Its AppLog receives the fire-and-forget validation in SelectBeginParameter.
        /// </summary>
        private readonly ICoreApp _coreApp;

        /// <summary>
        /// Shows and dismisses the dialogs. Several methods read a result from the view model right
        /// after the awaited PresentDialogAsync, for example SelectedStation, SelectedValue or
        /// TicketHolderChanged.
        /// </summary>
        private IPresenter Presenter { get; }

        private readonly IResourcesCacheService _resourcesCacheService;

        /// <summary>
        /// Supplies the switches UseFilteredGattungsParameter and
        /// DisplayPriceLevelsAsListSelection, plus the factories TariffPointSelectionViewModel and
        /// PriceLevelViewModel. PriceLevelViewModel must be set whenever price levels are not shown
        /// as a list.
        /// </summary>
        private readonly ProductParameterCommandsConfig _config;

        /// <summary>
        /// Does the product-level work after a value changes: re-evaluation, enabling parameters,
        /// building the relation container, updating begin and return dates, and validation.
        /// </summary>
        private readonly ICommonProductService _productService;

        /// <summary>
        /// Runs after the product service re-evaluation. It takes the evaluated product item and
        /// returns the item to use from then on.
        /// </summary>
        private readonly IBundleTicketService _bundleTicketService;

        /// <summary>
        /// Runs after the bundle step, or directly after re-evaluation in paths without it. It is
        /// awaited and its result replaces the evaluated item.
        /// </summary>
        private readonly IStripesTicketService _stripesTicketService;

        /// <summary>
        /// Provides CurrentServerTime for the month rule in SelectBeginParameter and is passed to
        /// the birth-date validity check.
        /// </summary>
        private readonly ITimeService _timeService;

        /// <summary>
        /// Checks passenger first and last names and is handed to SetNewTicketHolder when a ticket
        /// holder is replaced.
        /// </summary>
        private readonly InputDataValidation _inputDataValidation;

        /// <summary>
        /// Only stores the injected dependencies. No dialog or service is resolved until a Select
        /// method runs.
        /// </summary>
        public ProductParameterCommands(ICoreApp coreApp,
            IPresenter presenter,
            IResourcesCacheService resourcesCacheService,
            ProductParameterCommandsConfig config,
            ICommonProductService commonProductService,
            IBundleTicketService bundleTicketService,
            IStripesTicketService stripesTicketService,
            ITimeService timeService,
            InputDataValidation inputDataValidation)
        {
            _coreApp = coreApp;
            Presenter = presenter;
            _resourcesCacheService = resourcesCacheService;
            _config = config;
            _productService = commonProductService;
            _bundleTicketService = bundleTicketService;
            _stripesTicketService = stripesTicketService;
            _timeService = timeService;
            _inputDataValidation = inputDataValidation;
        }

        /// <summary>
        /// Every user-visible text in this class goes through the resource cache.
        /// SelectBeginParameter compares the result with the resource's Key to detect when the
        /// lookup returned the key itself.
        /// </summary>
        private string GetResString(ITextResource resEnum)
        {
            return _resourcesCacheService.GetResString(resEnum);
        }

        /// <summary>
        /// Shared list-selection flow for the value-type parameters. The two delegates decide which
        /// values are listed and which icon a chosen value gets. webApiProducts is passed unchanged
        /// into the re-evaluation, and setParameterValueSelectedState asks for the current value to
        /// be marked before the list opens. The method returns once the dialog has been presented.
        /// All work after a selection runs inside the dialog's command.
        /// </summary>
        private async Task SelectParameter(ProductParameterApp productParameter,
            ProductGroupType productGroupType,
            ProductItem productItem,
            IUITestAutomationId selectionViewTestAutomationId,
            Func<ProductParameterApp, IList<ParameterValueApp>> parametersToSelect,
            Func<ParameterValueApp, IImage> parameterIcon,
            IEnumerable<PricedProduct> webApiProducts = null,
            bool setParameterValueSelectedState = false)
        {
            // A list-selection view model is resolved on every call, so items, title, test id and
            // command are set up anew for each dialog.
            IListSelectionDialogViewModel listSelectionVm = _coreApp.GetService<IListSelectionDialogViewModel>();

            // The delegate gets the parameter and returns the values to show. Callers pass
            // PossibleValues, or FilteredValues for the Gattungs case.
            listSelectionVm.Items = new InMemoryDataSource<ParameterValueApp>(parametersToSelect(productParameter));
            listSelectionVm.TestAutomationId = selectionViewTestAutomationId.ToString();
            listSelectionVm.Title = GetResString(productParameter.MainTitle);

            // Marks the currently selected value as active and every other value as inactive,
            // using the same images and colours that are applied again after a choice.
            if (setParameterValueSelectedState)
            {
                SetParameterValueSelectedState(listSelectionVm.Items, productParameter.SelectedValue);
            }

            // Only the first selected item counts. If it is not a ParameterValueApp, nothing
            // happens and the dialog stays open.
            listSelectionVm.SelectItemCommand = new AsyncCommand(listSelectionVm, async (sender, selectedParams) =>
            {
                object resulSelectedParam = selectedParams?.FirstOrDefault();
                if (resulSelectedParam is ParameterValueApp paramSelected)
                {
                    // The dialog is dismissed before the value is stored, so the slow
                    // re-evaluation below runs after the list is closed.
                    await Presenter.DismissDialogAsync(listSelectionVm);
                    paramSelected.ValueAssigningInProgressVisibility = VisibilityState.Visible;
                    // Marks the state again with the newly chosen value, so the kept data source
                    // shows the new choice the next time it is rendered.
                    SetParameterValueSelectedState(listSelectionVm.Items, paramSelected);
                    // UserSelection is set before the value is assigned to SelectedValue, so the
                    // stored value already carries the flag.
                    paramSelected.UserSelection = true;
                    productParameter.SelectedValue = paramSelected;
                    // The icon delegate returns null for a value that is not of the subtype the
                    // caller expects, which clears the parameter's icon.
                    productParameter.Icon = parameterIcon(paramSelected);
                    (ProductItem evaluatedProductItem, bool priceChanged) =
                        await _productService.ReEvaluateProductItem(productParameter, productItem, productGroupType, webApiProducts, false);
                    // Order matters here. The product service re-evaluates first (its last
                    // argument is false), then the bundle service and then the stripes service
                    // each take the previous step's result.
                    evaluatedProductItem = _bundleTicketService.ReEvaluateBundleTicket(evaluatedProductItem);

                    evaluatedProductItem = await _stripesTicketService.ReEvaluateStripesTicket(productGroupType, evaluatedProductItem);

                    productItem = evaluatedProductItem;

                    // When the re-evaluation reports that the price level changed automatically,
                    // an info dialog shows the same text as title and message.
                    if (priceChanged)
                    {
                        string text = GetResString(Module.Ticketing.Text.PRICELEVEL_AUTOMICALLY_CHANGED);
                        IInfoDialogViewModel infoDialogViewModel = _coreApp.GetService<IInfoDialogViewModel>();
                        infoDialogViewModel.Setup(text, text, UITestAutomation.PRICELEVEL_AUTOMICALLY_CHANGED);
                        Presenter.PresentDialogAsync(infoDialogViewModel);
                    }

                    // Runs only after the whole re-evaluation chain has finished, so the progress
                    // indicator spans the full update.
                    paramSelected.ValueAssigningInProgressVisibility = VisibilityState.Hidden;
                }
            });

            // The command above runs only when the user picks an entry. Closing the list without a
            // pick leaves the parameter unchanged.
            await Presenter.PresentDialogAsync(listSelectionVm);
        }

        /// <summary>
        /// Lists every PossibleValue without marking the current one. A price-level icon is used
        /// only when the chosen value is a PriceLevelParameter; otherwise the icon becomes null.
        /// The productItem passed in is what gets returned.
        /// </summary>
        public async Task<ProductItem> SelectViaParameter(
            ProductParameterApp productParameter,
            ProductGroupType productGroupType,
            ProductItem productItem,
            IEnumerable<PricedProduct> webApiProducts = null)
        {
            // Parameter nicht änderbar - ParameterDialog wird nicht geöffnet, es erscheint jedoch ein Dialog mit einer Message
            if (productParameter.IsEnabled)
            {
                await SelectParameter(productParameter, productGroupType, productItem, UITestAutomation.SelectViaParameterView.View,
                    productParam => productParam.PossibleValues, paramSelected =>
                    {
                        if (paramSelected is PriceLevelParameter priceLevelParameter)
                        {
                            return priceLevelParameter.PriceLevelIcon;
                        }

                        return null;
                    }, webApiProducts);
            }
            else
            {
                await ShowParameterNotChangeable(productItem);
            }

            return productItem;
        }

        /// <summary>
        /// Same list flow as the other value parameters. The listed values depend on the
        /// configuration switch, and the icon comes from GattungsParameter values.
        /// </summary>
        public async Task<ProductItem> SelectGattungsParameter(
            ProductParameterApp productParameter,
            ProductGroupType productGroupType,
            ProductItem productItem,
            IEnumerable<PricedProduct> webApiProducts = null)
        {
            // Parameter nicht änderbar - ParameterDialog wird nicht geöffnet, es erscheint jedoch ein Dialog mit einer Message
            if (productParameter.IsEnabled)
            {
                // When UseFilteredGattungsParameter is true, FilteredValues are listed instead of
                // PossibleValues. The switch is read when the dialog opens.
                await SelectParameter(productParameter, productGroupType, productItem, UITestAutomation.SelectGattungsParameterView.View,
                    productParam => _config.UseFilteredGattungsParameter ? productParameter.FilteredValues : productParameter.PossibleValues, paramSelected =>
                    {
                        if (paramSelected is GattungsParameter gattungsParameter)
                        {
                            return gattungsParameter.GattungsIcon;
                        }

                        return null;
                    }, webApiProducts);
            }
            else
            {
                await ShowParameterNotChangeable(productItem);
            }

            return productItem;
        }

        /// <summary>
        /// Lists PossibleValues without marking the current value. A chosen ServiceClassParameter
        /// supplies its ServiceClassIcon.
        /// </summary>
        public async Task<ProductItem> SelectServiceClassParameter(
            ProductParameterApp productParameter,
            ProductGroupType productGroupType,
            ProductItem productItem,
            IEnumerable<PricedProduct> webApiProducts = null)
        {
            // Parameter nicht änderbar - ParameterDialog wird nicht geöffnet, es erscheint jedoch ein Dialog mit einer Message
            if (productParameter.IsEnabled)
            {
                await SelectParameter(productParameter, productGroupType, productItem, UITestAutomation.SelectServiceClassParameterView.View,
                    productParam => productParameter.PossibleValues, paramSelected =>
                    {
                        if (paramSelected is ServiceClassParameter serviceClassParameter)
                        {
                            return serviceClassParameter.ServiceClassIcon;
                        }

                        return null;
                    }, webApiProducts);
            }
            else
            {
                await ShowParameterNotChangeable(productItem);
            }

            return productItem;
        }

        /// <summary>
        /// Lists PossibleValues without marking the current value. A chosen ReductionParameter
        /// supplies its ReductionIcon.
        /// </summary>
        public async Task<ProductItem> SelectReductionParameter(
            ProductParameterApp productParameter,
            ProductGroupType productGroupType,
            ProductItem productItem,
            IEnumerable<PricedProduct> webApiProducts = null)
        {
            // Parameter nicht änderbar - ParameterDialog wird nicht geöffnet, es erscheint jedoch ein Dialog mit einer Message
            if (productParameter.IsEnabled)
            {
                await SelectParameter(productParameter, productGroupType, productItem, UITestAutomation.SelectReductionParameterView.View,
                    productParam => productParameter.PossibleValues, paramSelected =>
                    {
                        if (paramSelected is ReductionParameter reductionParameter)
                        {
                            return reductionParameter.ReductionIcon;
                        }

                        return null;
                    }, webApiProducts);
            }
            else
            {
                await ShowParameterNotChangeable(productItem);
            }

            return productItem;
        }

        /// <summary>
        /// Price levels have two UIs. One is a plain list with the current level marked. The other
        /// is a custom dialog built by the configured PriceLevelViewModel factory.
        /// </summary>
        public async Task<ProductItem> SelectPriceLevelParameter(
            ProductParameterApp productParameter,
            ProductGroupType productGroupType,
            ProductItem productItem,
            IEnumerable<PricedProduct> webApiProducts = null)
        {
            // Parameter änderbar - ParameterDialog wird geöffnet
            if (productParameter.IsEnabled)
            {
                // The configuration decides which of the two dialogs is used. The custom dialog
                // does its own work, and this method only awaits its presentation.
                if (_config.DisplayPriceLevelsAsListSelection)
                {
                    // The final true marks the current price level before the list opens.
                    await SelectParameter(productParameter, productGroupType, productItem, UITestAutomation.SelectPriceLevelParameterView.View,
                        productParam => productParameter.PossibleValues, paramSelected =>
                        {
                            if (paramSelected is PriceLevelParameter priceLevelParameter)
                            {
                                return priceLevelParameter.PriceLevelIcon;
                            }

                            return null;
                        }, webApiProducts, true);
                }
                else
                {
                    // Throws if the factory is not configured. See ShowPriceLevelViewModel.
                    await ShowPriceLevelViewModel(productParameter, productItem);
                }
            }
            else
            {
                await ShowParameterNotChangeable(productItem);
            }

            return productItem;
        }

        /// <summary>
        /// Like the price-level list, the current validity is marked before the list opens, and a
        /// chosen ValidityParameter supplies its ValidityIcon.
        /// </summary>
        public async Task<ProductItem> SelectValidityParameter(
            ProductParameterApp productParameter,
            ProductGroupType productGroupType,
            ProductItem productItem,
            IEnumerable<PricedProduct> webApiProducts = null)
        {
            // Parameter nicht änderbar - ParameterDialog wird nicht geöffnet, es erscheint jedoch ein Dialog mit einer Message
            if (productParameter.IsEnabled)
            {
                await SelectParameter(productParameter, productGroupType, productItem, UITestAutomation.SelectValidityParameterView.View,
                    productParam => productParameter.PossibleValues, paramSelected =>
                    {
                        if (paramSelected is ValidityParameter validityParameter)
                        {
                            return validityParameter.ValidityIcon;
                        }

                        return null;
                    }, webApiProducts, true);
            }
            else
            {
                await ShowParameterNotChangeable(productItem);
            }

            return productItem;
        }

        /// <summary>
        /// Marks the current tariff class before the list opens. A chosen TariffClassParameter
        /// supplies its TariffClassIcon.
        /// </summary>
        public async Task<ProductItem> SelectTariffClassParameter(
            ProductParameterApp productParameter,
            ProductGroupType productGroupType,
            ProductItem productItem,
            IEnumerable<PricedProduct> webApiProducts = null)
        {
            // Parameter nicht änderbar - ParameterDialog wird nicht geöffnet, es erscheint jedoch ein Dialog mit einer Message
            if (productParameter.IsEnabled)
            {
                await SelectParameter(productParameter, productGroupType, productItem, UITestAutomation.SelectTariffClassParameterView.View,
                    productParam => productParameter.PossibleValues, paramSelected =>
                    {
                        if (paramSelected is TariffClassParameter tariffClassParameter)
                        {
                            return tariffClassParameter.TariffClassIcon;
                        }

                        return null;
                    }, webApiProducts, true);
            }
            else
            {
                await ShowParameterNotChangeable(productItem);
            }

            return productItem;
        }

        /// <summary>
        /// Serves both start and destination parameters. A tariff zone list is used when the
        /// parameter works with zones and has zones to offer; otherwise a station search is used.
        /// When both ends of the relation are known, the relation container is rebuilt and its
        /// priced products replace webApiProducts for the final re-evaluation. After that come
        /// bundle re-evaluation (only for buyable items), stripes re-evaluation and a price-change
        /// notice.
        /// </summary>
        public async Task<ProductItem> SelectStationParameter(
            ProductParameterApp productParameter,
            ProductGroupType productGroupType,
            ProductItem productItem,
            bool filterStations,
            IEnumerable<PricedProduct> webApiProducts = null)
        {
            // Parameter änderbar - StationParameterDialog wird geöffnet
            if (productParameter.IsEnabled)
            {
                // Resolved before any branch. Its SkipTariffPointSelectionViewModel switch picks
                // the station search variant further down.
                TariffPointSelectionViewModelConfig tariffPointSelectionViewModelConfig = _coreApp.GetService<TariffPointSelectionViewModelConfig>();
                StationModel selectedStation = null;

                // Keeps a reference to the value that was selected on entry. The progress
                // indicator is toggled on this object even after SelectedValue is replaced later.
                ParameterValueApp stationParameterValue = productParameter.SelectedValue;
                IStationParameter stationParameter = productParameter.SelectedValue as IStationParameter;

                bool zoneSelectionShown = false;

                if (stationParameter.ZoneInsteadOfStation)
                {
                    // The null-conditional makes a null ZoneList compare as false, just like an
                    // empty list. In both cases zoneSelectionShown stays false and the station
                    // search below runs instead.
                    if (stationParameter.ZoneList?.Count > 0)
                    {
                        zoneSelectionShown = true;

                        // Each zone in ZoneList becomes one list entry. The dialog reuses the
                        // parameter's MainTitle and the start-selection test id for both start and
                        // destination.
                        InMemoryDataSource<TariffZone> tariffZoneDataSource = new InMemoryDataSource<TariffZone>(stationParameter.ZoneList);

                        IListSelectionDialogViewModel listSelectionVm = _coreApp.GetService<IListSelectionDialogViewModel>();

                        listSelectionVm.Items = tariffZoneDataSource;
                        listSelectionVm.TestAutomationId = UITestAutomation.StartParameterSelectionView.View;
                        listSelectionVm.Title = GetResString(productParameter.MainTitle);
                        listSelectionVm.SelectItemCommand = new AsyncCommand(listSelectionVm, async (sender, selectedTariffZone) =>
                        {
                            // The zone is written to the parameter before the dialog is dismissed,
                            // so after the awaited presentation the code below can read it
                            // directly.
                            if (selectedTariffZone.FirstOrDefault() is TariffZone zone)
                            {
                                stationParameterValue.ValueAssigningInProgressVisibility = VisibilityState.Visible;
                                stationParameter.TariffZone = zone;
                                await Presenter.DismissDialogAsync(listSelectionVm);
                            }
                        });
                        await Presenter.PresentDialogAsync(listSelectionVm);
                        // Checks the parameter's TariffZone whether it was set in this dialog or
                        // earlier. A zone from an earlier selection also leads to the rebuild
                        // below when the user closes the list without choosing.
                        if (stationParameter.TariffZone != null)
                        {
                            stationParameterValue.ValueAssigningInProgressVisibility = VisibilityState.Visible;
                            // Parameters are enabled before the relation container is rebuilt, and
                            // the same order is kept in the station branches below.
                            await _productService.EnableProductParameters(productItem, productGroupType, false, webApiProducts);
                            bool relationContainerSet = false;
                            // The destination is tried first. The start parameter is only used
                            // when the destination is missing, of another type or empty.
                            ParameterValueApp paramDest = productItem.GetParameter(ParamOnScreenTypeType.DestStation);

                            if (paramDest is DestParameter destination)
                            {
                                if (!productItem.Parameters.FirstOrDefault(p => p.Type == ParamOnScreenTypeType.DestStation).IsEmpty)
                                {
                                    destination.ValueAssigningInProgressVisibility = VisibilityState.Visible;
                                    // A fresh container with an empty PricedProducts list is
                                    // attached before SetRelationContainer runs. webApiProducts is
                                    // then pointed at that list, so the final re-evaluation uses
                                    // the relation's prices.
                                    productItem.ProductRelationContainer = new ProductRelationContainer
                                    {
                                        PricedProducts = new List<PricedProduct>()
                                    };
                                    await _productService.SetRelationContainer(productItem, productGroupType, productItem.TariffId, productItem.TariffVersion);
                                    webApiProducts = productItem.ProductRelationContainer.PricedProducts;
                                    destination.ValueAssigningInProgressVisibility = VisibilityState.Hidden;
                                    relationContainerSet = true;
                                }
                            }

                            // Only reached when the destination did not rebuild the container. The
                            // start parameter goes through the same steps.
                            if (!relationContainerSet)
                            {
                                paramDest = productItem.GetParameter(ParamOnScreenTypeType.StartStation);

                                if (paramDest is StartParameter start)
                                {
                                    if (!productItem.Parameters.FirstOrDefault(p => p.Type == ParamOnScreenTypeType.StartStation).IsEmpty)
                                    {
                                        start.ValueAssigningInProgressVisibility = VisibilityState.Visible;
                                        productItem.ProductRelationContainer = new ProductRelationContainer
                                        {
                                            PricedProducts = new List<PricedProduct>()
                                        };
                                        await _productService.SetRelationContainer(productItem, productGroupType, productItem.TariffId, productItem.TariffVersion);
                                        webApiProducts = productItem.ProductRelationContainer.PricedProducts;
                                        start.ValueAssigningInProgressVisibility = VisibilityState.Hidden;
                                    }
                                }
                            }
                        }
                    }
                }

                // Also runs when ZoneInsteadOfStation is set but there were no zones to offer, so
                // such a parameter falls back to picking a station.
                if (!zoneSelectionShown)
                {
                    // The configuration decides between the search view model and the view model
                    // built by the TariffPointSelectionViewModel factory.
                    if (tariffPointSelectionViewModelConfig.SkipTariffPointSelectionViewModel)
                    {
                        // neue Search-ViewModel übernimmt die Stationssuche
                        ITariffPointSelectionSearchViewModel searchVm = _coreApp.GetService<ITariffPointSelectionSearchViewModel>();
                        searchVm.Param = productParameter.SelectedValue;
                        searchVm.FilterStations = filterStations;
                        // The title depends only on the parameter type: StartStation gets the
                        // start text, and every other type gets the destination text.
                        searchVm.Title = productParameter.Type == ParamOnScreenTypeType.StartStation
                            ? GetResString(Module.Ticketing.Text.START_STATION)
                            : GetResString(Module.Ticketing.Text.DESTINATION_STATION);

                        await Presenter.PresentDialogAsync(searchVm);

                        if (searchVm.SelectedStation != null)
                        {
                            // A result is accepted only when its station ident has non-whitespace
                            // text. Otherwise selectedStation stays null and the parameter is left
                            // unchanged.
                            if (!string.IsNullOrWhiteSpace(searchVm.SelectedStation.Station?.Ident))
                            {
                                selectedStation = searchVm.SelectedStation;
                            }
                        }
                    }
                    else
                    {
                        // The factory receives the parameter and the filterStations flag, and the
                        // selected station is read from the view model once it is closed.
                        ITariffPointSelectionViewModel tariffPointSelectionVm = _config.TariffPointSelectionViewModel(productParameter, filterStations);
                        await Presenter.PresentDialogAsync(tariffPointSelectionVm);
                        await Task.Delay(100);
                        selectedStation = tariffPointSelectionVm.SelectedStation;
                    }

                    // Set even when no station was chosen. The indicator stays on through any
                    // relation rebuild below and is turned off before the final re-evaluation.
                    stationParameterValue.ValueAssigningInProgressVisibility = VisibilityState.Visible;

                    if (selectedStation != null)
                    {
                        // Which branch runs depends on the runtime type of SelectedValue, not on
                        // the parameter's Type. A value that is neither StartParameter nor
                        // DestParameter is left unchanged.
                        if (productParameter.SelectedValue is StartParameter start)
                        {
                            start.UserSelection = true;
                            start.Station = selectedStation.Station;
                            productParameter.SelectedValue = start;

                            if (productItem.GetParameter(ParamOnScreenTypeType.DestStation) is DestParameter destination)
                            {
                                // The relation is rebuilt only when the other end already has a
                                // station ident. If the start is chosen first, the rebuild happens
                                // later, when the destination is set.
                                if (destination.Station?.Ident != null)
                                {
                                    start.ValueAssigningInProgressVisibility = VisibilityState.Visible;
                                    destination.ValueAssigningInProgressVisibility = VisibilityState.Visible;
                                    productItem.ProductRelationContainer = new ProductRelationContainer
                                    {
                                        PricedProducts = new List<PricedProduct>()
                                    };
                                    // Parameters are enabled, and then the relation container is
                                    // filled. The new PricedProducts list becomes webApiProducts
                                    // for the re-evaluation.
                                    await _productService.EnableProductParameters(productItem, productGroupType, false, webApiProducts);
                                    await _productService.SetRelationContainer(productItem, productGroupType, productItem.TariffId, productItem.TariffVersion);
                                    webApiProducts = productItem.ProductRelationContainer.PricedProducts;
                                    start.ValueAssigningInProgressVisibility = VisibilityState.Hidden;
                                    destination.ValueAssigningInProgressVisibility = VisibilityState.Hidden;
                                }
                            }
                        }
                        else
                        {
                            // Mirrors the start branch: the destination station is stored, and the
                            // relation is rebuilt only if the start station already has an ident.
                            if (productParameter.SelectedValue is DestParameter destination)
                            {
                                destination.UserSelection = true;
                                destination.Station = selectedStation.Station;
                                productParameter.SelectedValue = destination;

                                if (productItem.GetParameter(ParamOnScreenTypeType.StartStation) is StartParameter startParameter)
                                {
                                    if (startParameter.Station?.Ident != null)
                                    {
                                        startParameter.ValueAssigningInProgressVisibility = VisibilityState.Visible;
                                        destination.ValueAssigningInProgressVisibility = VisibilityState.Visible;
                                        productItem.ProductRelationContainer = new ProductRelationContainer
                                        {
                                            PricedProducts = new List<PricedProduct>()
                                        };
                                        await _productService.EnableProductParameters(productItem, productGroupType, false, webApiProducts);
                                        await _productService.SetRelationContainer(productItem, productGroupType, productItem.TariffId, productItem.TariffVersion);
                                        webApiProducts = productItem.ProductRelationContainer.PricedProducts;
                                        startParameter.ValueAssigningInProgressVisibility = VisibilityState.Hidden;
                                        destination.ValueAssigningInProgressVisibility = VisibilityState.Hidden;
                                    }
                                }
                            }
                        }
                    }
                }

                // Turned off on the object captured on entry, before the final re-evaluation
                // starts, whichever branch ran above.
                stationParameterValue.ValueAssigningInProgressVisibility = VisibilityState.Hidden;

                (ProductItem evaluatedProductItem, bool priceChanged) =
                    await _productService.ReEvaluateProductItem(productParameter, productItem, productGroupType, webApiProducts);

                // Bundle re-evaluation is applied only to buyable products and receives
                // evaluatedProductItem.
                if (evaluatedProductItem.CanBeBoughtOrActivated)
                {
                    evaluatedProductItem = _bundleTicketService.ReEvaluateBundleTicket(evaluatedProductItem);
                }

                // Stripes re-evaluation runs for every item, buyable or not, and its result
                // becomes the returned productItem.
                evaluatedProductItem = await _stripesTicketService.ReEvaluateStripesTicket(productGroupType, evaluatedProductItem);

                productItem = evaluatedProductItem;

                // No price-change notice is shown for items that are already bought, even when the
                // re-evaluation reports a change.
                if (!productItem.AlreadyBought && priceChanged)
                {
                    string text = GetResString(Module.Ticketing.Text.PRICELEVEL_AUTOMICALLY_CHANGED);
                    IInfoDialogViewModel infoDialogViewModel = _coreApp.GetService<IInfoDialogViewModel>();
                    infoDialogViewModel.Setup(text, text, UITestAutomation.PRICELEVEL_AUTOMICALLY_CHANGED);
                    Presenter.PresentDialogAsync(infoDialogViewModel);
                }
            }
            else
            {
                await ShowParameterNotChangeable(productItem);
            }

            return productItem;
        }

        /// <summary>
        /// Delegates unchanged to SelectStationParameter. The runtime type of the selected value
        /// decides start handling there.
        /// </summary>
        public async Task<ProductItem> SelectStartParameter(
            ProductParameterApp productParameter,
            ProductGroupType productGroupType,
            ProductItem productItem,
            bool filterStations,
            IEnumerable<PricedProduct> webApiProducts = null)
        {
            return await SelectStationParameter(productParameter, productGroupType, productItem, filterStations, webApiProducts);
        }

        /// <summary>
        /// Same delegation as SelectStartParameter. Destination handling is chosen by the selected
        /// value being a DestParameter.
        /// </summary>
        public async Task<ProductItem> SelectDestParameter(
            ProductParameterApp productParameter,
            ProductGroupType productGroupType,
            ProductItem productItem,
            bool filterStations,
            IEnumerable<PricedProduct> webApiProducts = null)
        {
            return await SelectStationParameter(productParameter, productGroupType, productItem, filterStations, webApiProducts);
        }

        /// <summary>
        /// A null or empty data source changes nothing. Only IParameterValueApp items are touched,
        /// and other item types are skipped.
        /// </summary>
        private void SetParameterValueSelectedState(IDataSource dataSource, IParameterValueApp valueToSelect)
        {
            if (dataSource != null && dataSource.Count > 0)
            {
                foreach (object item in dataSource)
                {
                    if (item is IParameterValueApp appValue)
                    {
                        // The selected item is found with Equals, so the result depends on how the
                        // value type defines equality. A null valueToSelect leaves every item
                        // inactive.
                        bool isSelected = appValue.Equals(valueToSelect);
                        appValue.IsSelectedImage = isSelected ? ParameterConfig.ActiveImage : ParameterConfig.InactiveImage;
                        // Each closure captures its own item's isSelected. The colours therefore
                        // reflect this call until the method runs again. The image colour is null
                        // for the selected item and the inactive colour for the others.
                        appValue.GetCurrentCurrentImageColor = () =>
                        {
                            if (!isSelected) return CommonColor.ProductParameterImageInactive;
                            return null;
                        };
                        appValue.GetCurrentHeaderTextColor = () =>
                        {
                            return isSelected ? CommonColor.ProductParameterText : CommonColor.ProductParameterTextInactive;
                        };
                    }
                }
            }
        }

        /// <summary>
        /// No dialog is shown. The item is returned unchanged as a completed task.
        /// </summary>
        public Task<ProductItem> SelectComfortClassParameter(ProductItem productItem)
        {
            return Task.FromResult(productItem);
        }

        /// <summary>
        /// Birth dates are edited in the user profile, not in a dialog of this class. After the
        /// profile closes, the session user's birth date is copied into the parameter only if it is
        /// present and passes the validity check with the server time service.
        /// </summary>
        public async Task<ProductItem> SelectBirthDateParameter(ProductParameterApp productParameter, ProductGroupType productGroupType, ProductItem productItem)
        {
            if (productParameter.IsEnabled)
            {
                ITicketingServiceApp ticketingService = _coreApp.GetService<ITicketingServiceApp>();
                IUserService userService = _coreApp.GetService<IUserService>();
                //Geburtsdatum in MyProfile ändern
                await userService.OpenProfile(MyProfileInitializationRoute.BirthDate);
                // The session is read after the profile page is closed, so a date entered there is
                // picked up. A missing session, user or date skips the update.
                if (ticketingService.Session?.User?.BirthDate != null)
                {
                    ParameterValueApp parameter = productParameter.SelectedValue;
                    if (parameter is BirthDateParameter birthDateParameter)
                    {
                        //  Wird nur ausgefuehrt wenn Geburtsdatum nach Aenderung valide ist
                        if (Extensions.Extensions.ValidateBirthDate(ticketingService.Session.User.BirthDate, _timeService))
                        {
                            birthDateParameter.BirthDate = ticketingService.Session.User.BirthDate.Value;
                            productParameter.SelectedValue = birthDateParameter;
                            // webApiProducts is passed as null here, and the returned item is not
                            // stored, so the productItem passed in is returned.
                            await _productService.ReEvaluateProductItem(productParameter, productItem, productGroupType, null);

                            birthDateParameter.ValueAssigningInProgressVisibility = VisibilityState.Hidden;
                        }
                    }
                }
            }
            else
            {
                await ShowParameterNotChangeable(productItem);
            }

            return productItem;
        }

        /// <summary>
        /// Like the birth date, the identification number is entered in the user profile. The
        /// profile page that opens and the number that is read back afterwards depend on the
        /// identification type.
        /// </summary>
        public async Task<ProductItem> SelectIdentificationParameter(ProductParameterApp productParameter, ProductGroupType productGroupType, ProductItem productItem)
        {
            if (productParameter.IsEnabled)
            {
                ITicketingServiceApp ticketingService = _coreApp.GetService<ITicketingServiceApp>();
                IUserService userService = _coreApp.GetService<IUserService>();
                // Starts from the social-pass route, and only ApprenticeTicket switches to the
                // apprentice-card route. Any other type opens the social-pass page.
                MyProfileInitializationRoute myProfileInitializationRoute = MyProfileInitializationRoute.SocialPass;
                ParameterValueApp parameter = productParameter.SelectedValue;
                if (parameter is IdentificationParameter identificationParameter)
                {
                    if (identificationParameter.Type == PricedProductRefTypeOffEntitlementRequired.ApprenticeTicket)
                    {
                        myProfileInitializationRoute = MyProfileInitializationRoute.ApprenticeCard;
                    }

                    await userService.OpenProfile(myProfileInitializationRoute);
                    // The number is read from the session after the profile closes and can be
                    // null. For types other than SocialPass and ApprenticeTicket, no number is
                    // copied, but the item is still re-evaluated.
                    if (identificationParameter.Type == PricedProductRefTypeOffEntitlementRequired.SocialPass)
                    {
                        identificationParameter.IdentificationNumber = ticketingService.Session?.User?.SocialPassNumber;
                        productParameter.SelectedValue = identificationParameter;
                    }
                    else if (identificationParameter.Type == PricedProductRefTypeOffEntitlementRequired.ApprenticeTicket)
                    {
                        identificationParameter.IdentificationNumber = ticketingService.Session?.User?.ApprenticeCardNumber;
                        productParameter.SelectedValue = identificationParameter;
                    }

                    await _productService.ReEvaluateProductItem(productParameter, productItem, productGroupType, null);

                    identificationParameter.ValueAssigningInProgressVisibility = VisibilityState.Hidden;
                }
            }
            else
            {
                await ShowParameterNotChangeable(productItem);
            }

            return productItem;
        }

        /// <summary>
        /// Lets the user pick the begin date. The picker used depends on RequestUnit: date and
        /// time, a month list, or a plain date. The chosen date may be moved to the start of its
        /// period when RequestStartsOnFirst is set. Validation then runs in the background, and the
        /// return date is updated in every path that reaches the end.
        /// </summary>
        public async Task<ProductItem> SelectBeginParameter(ProductParameterApp productParameter, ProductGroupType productGroupType, ProductItem productItem, IEnumerable<PricedProduct> webApiProducts = null)
        {
            // Parameter änderbar - DatePickerDialog wird geöffnet
            if (productParameter.IsEnabled)
            {
                ParameterValueApp parameter = productParameter.SelectedValue;
                if (parameter is BeginParameter beginParam)
                {
                    beginParam.ValueAssigningInProgressVisibility = VisibilityState.Visible;
                    // The picker starts from the date selected before the update below.
                    DateTime selected = beginParam.SelectedDate;
                    ITimeAndDatePickerService service = _coreApp.GetService<ITimeAndDatePickerService>();
                    IPlatformService platformService = _coreApp.GetService<IPlatformService>();
                    // With a MaxCount of zero or less, no picker opens, but the indicator is still
                    // reset and the return date is still updated below.
                    if (beginParam.MaxCount > 0)
                    {
                        DateTime? selectedDate = null;
                        // Its result replaces beginParam, so every later step works on the
                        // instance the product service returns.
                        beginParam = _productService.UpdateBeginParameter(beginParam, productItem);

                        // Requests counted in hours, or with no unit, need a time as well, so the
                        // combined date-and-time picker is used.
                        if (beginParam.RequestUnit == TimeUnitType.None || beginParam.RequestUnit == TimeUnitType.Hour)
                        {
                            var button = GetResString(Module.Ticketing.Text.DATE_PICKER_POSITIVE_BUTTON_TEXT);
                            // When the lookup returns the resource key itself, the positive button
                            // text is replaced by an empty string.
                            if (button == Module.Ticketing.Text.DATE_PICKER_POSITIVE_BUTTON_TEXT.Key)
                            {
                                button = "";
                            }

                            selectedDate = await service.GetDateAndTime(new DatePickerConfig
                            {
                                InitialDate = selected,
                                MinDate = beginParam.MinDate,
                                MaxDate = ParameterConfig.IgnorePrePurchaseRules ? null : (DateTime?)beginParam.MaxDate,
                                PositiveButtonText = platformService.GetPlatform() == Platform.Ios ? button ?? "" : GetResString(Module.Ticketing.Text.OK)
                            });
                        }
                        else if (beginParam.RequestUnit == TimeUnitType.Month)
                        {
                            // Builds the month list from MinDate up to MaxDate. Each entry shows
                            // the month as "MMMM yyyy", and its test id uses the month number,
                            // such as month_3.
                            List<DateTime> months = beginParam.MinDate.ListOfAvailableMonths(beginParam.MaxDate);

                            List<SingleDropDownSelectionModel> monthsDataSource = months.Select(m => new SingleDropDownSelectionModel(m, m.ToString("MMMM yyyy"), new UITestAutomation.Id("month_" + m.Month.ToString()))).ToList();

                            // A SelectedDate that is not in the list falls back to the first
                            // month, index 0. For example, with three months listed and a stored
                            // date missing from them, index 0 is marked.
                            int selection = months.IndexOf(beginParam.SelectedDate) < 0 ? 0 : months.IndexOf(beginParam.SelectedDate);

                            for (int i = 0; i < monthsDataSource.Count; i++)
                            {
                                SingleDropDownSelectionModel item = monthsDataSource[i];
                                item.TextColor = CommonColor.ProductParameterText;
                                // Exactly one entry is marked as selected, the one at the same
                                // index that the dropdown gets as SelectedValueIndex.
                                item.IsSelected = selection == i;
                            }

                            IListSelectionDropDownViewModel dropDownViewModel = _coreApp.GetService<IListSelectionDropDownViewModel>();
                            dropDownViewModel.Items = new InMemoryDataSource<SingleDropDownSelectionModel>(monthsDataSource);
                            dropDownViewModel.TestAutomationId = UITestAutomation.SelectMonthView.View;
                            dropDownViewModel.SelectedValueIndex = selection;
                            dropDownViewModel.Title = GetResString(Module.Ticketing.Text.SELECT_MONTH);
                            await Presenter.PresentDialogAsync(dropDownViewModel);
                            // If nothing is chosen, or the chosen item is not a DateTime, the cast
                            // gives null, and the date is left unchanged.
                            selectedDate = dropDownViewModel.SelectedValue?.Item as DateTime?;
                        }
                        else
                        {
                            // Day-based requests use the date-only picker, with the maximum lifted
                            // when pre-purchase rules are ignored.
                            DateTime? pickedDate = await service.GetDate(new DatePickerConfig
                            {
                                InitialDate = selected,
                                MinDate = beginParam.MinDate,
                                MaxDate = ParameterConfig.IgnorePrePurchaseRules ? null : (DateTime?)beginParam.MaxDate
                            });

                            // Bei Service Callback blieb sonst mitternacht - Zeitzone exception
                            if (pickedDate != null)
                            {
                                selectedDate = new DateTime(pickedDate.Value.Year, pickedDate.Value.Month, pickedDate.Value.Day, 0, 0, 0);
                            }
                        }

                        // A cancelled picker leaves selectedDate null. The begin date is then
                        // unchanged and no validation is started.
                        if (selectedDate != null)
                        {
                            // With RequestStartsOnFirst, the date is moved according to the
                            // parameter's TimeUnit (not RequestUnit), and the user may get a
                            // message about the move.
                            if (beginParam.RequestStartsOnFirst)
                            {
                                string toastMessage = string.Empty;
                                UITestAutomation.Id resultId = UITestAutomation.UNKNOWN_ERROR;
                                switch (beginParam.TimeUnit)
                                {
                                    case TimeUnitType.Day:
                                        // For the Day unit, the date is moved to midnight on the
                                        // first day of its month. For example, day 17 becomes day
                                        // 1 of the same month.
                                        DateTime begin = new DateTime(selectedDate.Value.Year, selectedDate.Value.Month, 1, 0, 0, 0);
                                        beginParam.SelectedDate = begin;
                                        break;
                                    case TimeUnitType.Week:
                                        // Moved to the Monday of the week the chosen date falls
                                        // in, and the user is told that the date changed.
                                        beginParam.SelectedDate = selectedDate.Value.StartOfCurrentWeek(DayOfWeek.Monday);
                                        toastMessage = GetResString(Module.Ticketing.Text.INFO_DATE_CHANGED_TO_START_OF_WEEK);
                                        resultId = UITestAutomation.INFO_DATE_CHANGED_TO_START_OF_WEEK;

                                        break;
                                    case TimeUnitType.Month:
                                        // Only the month numbers of the chosen date and the server
                                        // time are compared; the year is not. The same month in
                                        // another year counts as the current month here.
                                        DateTime current = _timeService.CurrentServerTime; //heute
                                        if (selectedDate.Value.Month != current.Month)  //Monat ist anders als heute
                                        {
                                            // In another month, the date becomes day 1 of that
                                            // month. A message is shown only when the user had
                                            // picked a day other than 1, for example day 15.
                                            beginParam.SelectedDate = new DateTime(selectedDate.Value.Year, selectedDate.Value.Month, 1);
                                            if (selectedDate.Value.Day != 1)    //Tag weicht von 1. ab
                                            {
                                                toastMessage = GetResString(Module.Ticketing.Text.INFO_DATE_CHANGED_TO_START_OF_MONTH);
                                                resultId = UITestAutomation.INFO_DATE_CHANGED_TO_START_OF_MONTH;
                                            }
                                        }
                                        else    //Monat ist gleich wie heute
                                        {
                                            // In the current month, the date is set to MinDate. A
                                            // message appears only if MinDate is not day 1 and the
                                            // picker was day-based.
                                            if (beginParam.MinDate.Day != 1 && beginParam.RequestUnit == TimeUnitType.Day) //Tag weich von 1. ab
                                            {
                                                toastMessage = string.Format(GetResString(Module.Ticketing.Text.INFO_DATE_CHANGED_TO_CURRENT_DATE));
                                                resultId = UITestAutomation.INFO_DATE_CHANGED_TO_CURRENT_DATE;
                                            }

                                            beginParam.SelectedDate = beginParam.MinDate;
                                        }

                                        break;
                                    case TimeUnitType.Hour:
                                        // Minutes and seconds are cut off. For example, 14:37:20
                                        // becomes 14:00:00 on the same day.
                                        DateTime start = new DateTime(selectedDate.Value.Year, selectedDate.Value.Month, selectedDate.Value.Day, selectedDate.Value.Hour, 0, 0);
                                        beginParam.SelectedDate = start;
                                        break;
                                    case TimeUnitType.None:
                                        beginParam.SelectedDate = selectedDate.Value;
                                        break;
                                    default:
                                        // Any TimeUnit value not covered above throws, after the
                                        // picker has already closed.
                                        throw new ArgumentOutOfRangeException();
                                }

                                // The message is shown and awaited before the parameter is
                                // updated, so the user sees the moved date explained first.
                                if (!string.IsNullOrWhiteSpace(toastMessage))
                                {
                                    string alertTitle = GetResString(Module.Ticketing.Text.ALERT);
                                    string okText = GetResString(Module.Ticketing.Text.OK);

                                    await Presenter.ShowMessageAsync(toastMessage, alertTitle, resultId, okText);
                                }

                                beginParam.UserSelection = true;
                                beginParam.ValueAssigningInProgressVisibility = VisibilityState.Hidden;
                                productParameter.SelectedValue = beginParam;
                            }
                            else
                            {
                                beginParam.UserSelection = true;
                                // UserSelection is set even when the date is not taken. A date for
                                // which PurchaseAllowed is false leaves SelectedDate unchanged.
                                if (beginParam.PurchaseAllowed(selectedDate.Value))
                                {
                                    beginParam.SelectedDate = selectedDate.Value;
                                }
                            }

                            //_productService.UpdateBeginParameter evaluates if the value is different and avoids unnecessary RE, after the change, we need to a full Validation,
                            //is the most expensive operation of the product evaluation because says if the CanBeBoughtOrActivated
                            _productService.Validate(productItem, webApiProducts).DoNotWait(_coreApp.AppLog);
                        }
                    }
                    // Reached with or without a selection, so the indicator turned on at the start
                    // is always turned off.
                    beginParam.ValueAssigningInProgressVisibility = VisibilityState.Hidden;
                    // Runs after the begin date may have changed, so the return date parameter is
                    // derived from the final begin value.
                    _productService.UpdateReturnDateParameter(beginParam, productItem);
                }
            }
            else
            {
                await ShowParameterNotChangeable(productItem);
            }

            return productItem;
        }

        /// <summary>
        /// Only FaresPassenger parameters open the passenger form. Other types do nothing and
        /// return the item unchanged. Names entered in the form are written into the Passenger
        /// objects, and after the form closes the parameter is updated and the item is
        /// re-evaluated.
        /// </summary>
        public async Task<ProductItem> SelectPassengerParameter(ProductParameterApp productParameter, ProductGroupType productGroupType, ProductItem productItem, IEnumerable<PricedProduct> webApiProducts = null)
        {
            if (productParameter.IsEnabled)
            {
                if (productParameter.Type == ParamOnScreenTypeType.FaresPassenger)
                {
                    ParameterValueApp parameter = productParameter.SelectedValue;
                    if (parameter is PassengerParameter passengerParameter)
                    {
                        passengerParameter.ValueAssigningInProgressVisibility = VisibilityState.Visible;

                        int passengerNumber = 0;
                        // Each passenger's first and last name inputs get upper-case-first
                        // formatting, name validation and test ids numbered from 0. For example,
                        // the third passenger gets the suffix _2.
                        foreach (Passenger item in passengerParameter.Passengers)
                        {
                            item.FirstNameInput.InputFormatter = input => InputDataFormatter.UppercaseCharFormatter(input, InputDataFormatter.UppercaseFormatterType.First);
                            item.FirstNameInput.InputValidControlFunction = input => _inputDataValidation.CheckName(input);
                            item.LastNameInput.InputFormatter =  input => InputDataFormatter.UppercaseCharFormatter(input, InputDataFormatter.UppercaseFormatterType.First);
                            item.LastNameInput.InputValidControlFunction = input => _inputDataValidation.CheckName(input);
                            item.FirstNameInput.TestAutomationId = $"{UITestAutomation.Ticketing.PassengerParameterTestAutomationId}_firstName_{passengerNumber}";
                            item.LastNameInput.TestAutomationId = $"{UITestAutomation.Ticketing.PassengerParameterTestAutomationId}_lastName_{passengerNumber}";
                            passengerNumber += 1;
                        }

                        // Validation stays off until Done is pressed, so the form does not flag
                        // empty fields while the user is still typing.
                        bool validityCheckEnabled = false;
                        IInputDialogViewModel passengerInputDialogViewModel = _coreApp.GetService<IInputDialogViewModel>();
                        passengerInputDialogViewModel.Items = new InMemoryDataSource<Passenger>(passengerParameter.Passengers);
                        passengerInputDialogViewModel.TestAutomationId = UITestAutomation.SelectPassengerParameterView.View;
                        passengerInputDialogViewModel.Title = GetResString(Module.Ticketing.Text.PASSENGERS);
                        // Returns false while checks are off. Once they are on, it is true when
                        // every required first and last name input is valid. Inputs that are not
                        // required are ignored.
                        bool Validated()
                        {
                            if (validityCheckEnabled)
                            {
                                var allItems = passengerInputDialogViewModel.Items.OfType<Passenger>()
                                    .Select(p => p.FirstNameInput).ToList();
                                allItems.AddRange(passengerInputDialogViewModel.Items.OfType<Passenger>()
                                    .Select(p => p.LastNameInput));
                                var requireds = allItems.Where(item => item.IsRequired);
                                return requireds.All(item => item.IsInputValid);
                            }

                            return false;
                        }

                        // Turns on validity checks for every name input, then closes the dialog
                        // only if all required inputs are valid. Otherwise the form stays open and
                        // shows the errors.
                        async Task DoneCommandTask()
                        {
                            var allItems = passengerInputDialogViewModel.Items.OfType<Passenger>()
                                .Select(p => p.FirstNameInput).ToList();
                            allItems.AddRange(passengerInputDialogViewModel.Items.OfType<Passenger>()
                                .Select(p => p.LastNameInput));
                            foreach (TextInputItem textInput in allItems)
                            {
                                textInput.IsValidityCheckEnabled = true;
                            }

                            validityCheckEnabled = true;
                            if (Validated())
                            {
                                await Presenter.DismissDialogAsync(passengerInputDialogViewModel);
                            }
                        }

                        // Each text change copies the input's text into the passenger's FirstName
                        // or LastName, so the passenger objects are always up to date. The check
                        // result is not used here.
                        foreach (Passenger passenger in passengerInputDialogViewModel.Items.OfType<Passenger>())
                        {
                            passenger.FirstNameInput.TextChanged += (s, e) =>
                            {
                                passenger.FirstName = passenger.FirstNameInput.Text;
                                Validated();
                            };

                            passenger.LastNameInput.TextChanged += (s, e) =>
                            {
                                passenger.LastName = passenger.LastNameInput.Text;
                                Validated();
                            };
                        }

                        // Done is the only path in this class that closes the form.
                        passengerInputDialogViewModel.DoneCommand = new AsyncCommand(DoneCommandTask);

                        await Presenter.PresentDialogAsync(passengerInputDialogViewModel);

                        // Runs after the dialog has closed. Update is called on the parameter
                        // before the re-evaluation, and the re-evaluated item becomes the return
                        // value.
                        passengerParameter.Update();
                        (ProductItem evaluatedProductItem, _) = await _productService.ReEvaluateProductItem(productParameter, productItem, productGroupType, webApiProducts);
                        productItem = evaluatedProductItem;

                        passengerParameter.ValueAssigningInProgressVisibility = VisibilityState.Hidden;
                    }
                }
            }
            else
            {
                await ShowParameterNotChangeable(productItem);
            }

            return productItem;
        }

        /// <summary>
        /// Opens the date picker only when the item also has a BeginParameter. The begin's selected
        /// date is the earliest date allowed. A chosen date replaces SelectedValue with a new
        /// ReturnDateParameter instead of changing the existing one.
        /// </summary>
        public async Task<ProductItem> SelectReturnDateParameter(ProductParameterApp productParameter, ProductGroupType productGroupType, ProductItem productItem, IEnumerable<PricedProduct> webApiProducts = null)
        {
            if (productParameter.IsEnabled)
            {
                ParameterValueApp parameter = productParameter.SelectedValue;
                if (parameter is ReturnDateParameter returnParam)
                {
                    if (productItem.GetParameter(ParamOnScreenTypeType.BeginDate) is BeginParameter beginDate)
                    {
                        returnParam.ValueAssigningInProgressVisibility = VisibilityState.Visible;
                        DateTime selected = returnParam.SelectedDate;
                        
                        ITimeAndDatePickerService service = _coreApp.GetService<ITimeAndDatePickerService>();

                        // The picker allows dates from the begin date up to the return parameter's
                        // MaxDate. Its own MinDate is only copied to the new value.
                        DateTime? selectedDate = await service.GetDate(new DatePickerConfig
                        {
                            InitialDate = selected,
                            MinDate = beginDate.SelectedDate,
                            MaxDate = returnParam.MaxDate
                        });
                        if (selectedDate != null)
                        {
                            // The new instance keeps MaxCount, TimeUnit, MinDate and MaxDate,
                            // drops the time of day from the chosen date, and starts with its
                            // indicator hidden.
                            ReturnDateParameter param = new ReturnDateParameter(returnParam.MaxCount, returnParam.TimeUnit)
                            {
                                SelectedDate = selectedDate.Value.Date,
                                UserSelection = true,
                                MinDate = returnParam.MinDate,
                                MaxDate = returnParam.MaxDate,
                                ValueAssigningInProgressVisibility = VisibilityState.Hidden
                            };
                            productParameter.SelectedValue = param;
                        }

                        // Turns off the indicator on the old instance, which after a selection is
                        // no longer SelectedValue. No re-evaluation runs in this method.
                        returnParam.ValueAssigningInProgressVisibility = VisibilityState.Hidden;
                    }
                }
            }
            else
            {
                await ShowParameterNotChangeable(productItem);
            }

            return productItem;
        }

        /// <summary>
        /// The type check and the pattern match are part of the same condition as IsEnabled. If the
        /// parameter has another type or value, the not-changeable message is shown as well.
        /// </summary>
        public async Task<ProductItem> SelectTicketHolderParameter(ProductParameterApp productParameter, ProductGroupType productGroupType, ProductItem productItem, IEnumerable<PricedProduct> webApiProducts = null)
        {
            if (productParameter.IsEnabled && productParameter.Type == ParamOnScreenTypeType.TicketHolder
                && productParameter.SelectedValue is TicketHolderParameter ticketHolderParameter)
            {
                ticketHolderParameter.ValueAssigningInProgressVisibility = VisibilityState.Visible;

                ITicketHolderOverviewViewModel ticketHolderOverViewVm = _coreApp.GetService<ITicketHolderOverviewViewModel>();
                ticketHolderOverViewVm.Parameter = ticketHolderParameter;

                await Presenter.PresentDialogAsync(ticketHolderOverViewVm);
                
                // Re-evaluation happens only when the overview reports a change and
                // SetNewTicketHolder accepts the new holder with the name validation.
                if (ticketHolderOverViewVm.TicketHolderChanged)
                {
                    if (ticketHolderParameter.SetNewTicketHolder(ticketHolderOverViewVm.SelectedTicketHolder, _inputDataValidation))
                    {
                        (ProductItem evaluatedProductItem, _) = await _productService.ReEvaluateProductItem(productParameter, productItem, productGroupType, webApiProducts);
                        productItem = evaluatedProductItem;
                    }
                }

                // Turned off whether or not a holder was changed, so closing the overview without
                // a choice leaves the parameter unchanged.
                ticketHolderParameter.ValueAssigningInProgressVisibility = VisibilityState.Hidden;
            }
            else
            {
                await ShowParameterNotChangeable(productItem);
            }

            return productItem;
        }

        /// <summary>
        /// filterStationopen is true when the item's start parameter already has a station, even a
        /// missing start parameter is handled through the null-conditional chain.
        /// </summary>
        private async Task ShowPriceLevelViewModel(ProductParameterApp productParameter, ProductItem productItem)
        {
            StartParameter startParam = productItem?.Parameters?.FirstOrDefault(p => p.Type == ParamOnScreenTypeType.StartStation)?.SelectedValue as StartParameter;
            bool filterStationopen = startParam?.Station != null;

            // The factory is required for this path. Without it an ArgumentNullException naming
            // PriceLevelViewModel is thrown before any dialog opens.
            if (_config.PriceLevelViewModel == null)
            {
                throw new ArgumentNullException("PriceLevelViewModel", "PriceLevelViewModel nicht hinterlegt in der ProductParameterCommandsConfig");
            }

            // The dialog gets a new list holding the parameter's PossibleValues. Whatever it does
            // with the selection happens inside that view model.
            IPriceLevelViewModel validityDialog = _config.PriceLevelViewModel(productParameter, productItem, productParameter.PossibleValues.Select(p => p).ToList(), filterStationopen);
            await Presenter.PresentDialogAsync(validityDialog);
        }

        /// <summary>
        /// Shows the general not-changeable message. It is replaced by the empty-relation message
        /// only when both start and destination exist, neither has a station ident, both use zones
        /// instead of stations and neither has a tariff zone ident.
        /// </summary>
        private async Task ShowParameterNotChangeable(ProductItem productItem)
        {
            string message = GetResString(Module.Ticketing.Text.TICKET_PARAMETER_NOT_CHANGEABLE);
            StartParameter start = productItem.GetParameter(ParamOnScreenTypeType.StartStation) as StartParameter;
            DestParameter dest;
            // If any of these checks fails, for example the start already has a zone, the general
            // message is kept.
            if (start != null && start.Station?.Ident == null && start.ZoneInsteadOfStation)
            {
                if (start.TariffZone?.Ident == null)
                {
                    dest = productItem.GetParameter(ParamOnScreenTypeType.DestStation) as DestParameter;
                    if (dest != null && dest.Station?.Ident == null && dest.ZoneInsteadOfStation)
                    {
                        if (dest.TariffZone?.Ident == null)
                        {
                            message = GetResString(Module.Ticketing.Text.TICKET_PARAMETER_NOT_CHANGEABLE_RELATION_EMPTY);
                        }
                    }
                }
            }

            // The message is used as both title and text, and the method waits until the info
            // dialog is closed.
            IInfoDialogViewModel infoDialogViewModel = _coreApp.GetService<IInfoDialogViewModel>();
            infoDialogViewModel.Setup(message, message, UITestAutomation.TICKET_PARAMETER_NOT_CHANGEABLE);
            await Presenter.PresentDialogAsync(infoDialogViewModel);
        }
    }
}
