/*
 * Base view model for a dialog where the user picks a price level for a product item. Setup
 * supplies the parameter, item and value list, and subclasses fill PriceLevels through its
 * protected setter. Tapping a level moves the highlight, or shows an info dialog when the level is
 * not clickable. Changing SelectedPosition updates the background image and IsSelectionValid, and
 * can show the same info dialog. The select command writes the chosen value into ProductParameter
 * and re-evaluates the item through the product, bundle and stripes services in turn. It then
 * stores the result in ProductItem and closes the dialog.
 */
using System.Collections.Generic;
using System.Linq;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Common.Commands;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Common.Services;
using Ralranor.App.Common.SpecialTickets;
using Ralranor.App.Common.Theme;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.UITest.Shared;

using static Ralranor.App.Module.Ticketing.Text;

namespace Ralranor.App.Common.ProductPresentation.ProductDialog
{
    public abstract class PriceLevelViewModel : ViewModel, IPriceLevelViewModel
    {
        /// <summary>
        /// Last position the SelectedPosition setter accepted with a non-null entry. It starts at
        /// -1, so even the first valid set counts as a change and can show the not-selectable
        /// dialog.
        /// </summary>
        private int _previousPosition;

        protected PriceLevelViewModel(ICoreApp coreApp, ICommonProductService productService, IBundleTicketService bundleTicketService, IStripesTicketService stripesTicketService, IGlobalCommands globalCommands) : base(coreApp)
        {
            _previousPosition = -1;
            IsSelectionValid = true;
            MapCommand = globalCommands.GetOpenRouteMapCommand(this);
            CloseCommand = new ActionCommand(this, () => Presenter.DismissDialogAsync(this));
            SelectPriceLevelCommand = new AsyncCommand(this, async (trackCommand, param) =>
             {
                 if (param.FirstOrDefault() is SinglePriceLevelModel model)
                 {
                     if (model.Clickable)
                     {
                         // Uses the current SelectedPosition, which is 0 if it was never set, to
                         // clear the old highlight. This assumes PriceLevels holds at least one
                         // entry.
                         PriceLevels[SelectedPosition].IsSelected = false;
                         model.IsSelected = true;
                         BackgroundImage = model.BackgroundImage;
                         // If the model is not in the list, IndexOf returns -1 and the setter
                         // ignores it. The model is clickable here, so CheckSelectable shows no
                         // dialog.
                         SelectedPosition = PriceLevels.ToList().IndexOf(model);
                     }
                     else
                     {
                         // An unclickable level only shows the info dialog. The highlight and
                         // SelectedPosition stay as they were.
                         var infoModel = CoreApp.GetService<IInfoDialogViewModel>();
                         infoModel.Setup(NotSelectableInfoText, NotSelectableInfoText, UITestAutomation.TICKET_PARAMETER_NOT_CHANGEABLE);
                         await Presenter.PresentDialogAsync(infoModel);
                     }
                 }
             });
            SelectItemCommand = new AsyncCommand(this, async (trackCommand, param) =>
            {
                // Looked up from the current ProductItem before the model is checked, so Setup
                // must have run first.
                ProductGroupType productGroupType = productService.FindProductGroupType(ProductItem.ProductGroupId, ProductItem.TariffId, ProductItem.TariffVersion);
                // If the command parameter is not a SinglePriceLevelModel, the currently selected
                // entry is used instead.
                var model = param.FirstOrDefault() as SinglePriceLevelModel ?? PriceLevels[SelectedPosition];

                if (model != null && model.Clickable)
                {
                    trackCommand.TrackableCheckPassed = true;
                    model.Parameter.UserSelection = true;
                    ProductParameter.SelectedValue = model.Parameter;
                    ProductParameter.Icon = model.Parameter.PriceLevelIcon;
                    (ProductItem item, _) = await productService.ReEvaluateProductItem(ProductParameter, ProductItem, productGroupType);
                    item = bundleTicketService.ReEvaluateBundleTicket(item);
                    item = await stripesTicketService.ReEvaluateStripesTicket(productGroupType, item);
                    // Replaced before the dialog closes, so anyone reading ProductItem afterwards
                    // gets the re-evaluated item.
                    ProductItem = item;
                    await Presenter.DismissDialogAsync(this);
                }
            });
            SelectItemCommand.HasTrackablePreCheckConditions = true;
        }

        protected abstract void CreatePriceLevelParameters();

        public bool LimitedPriceLevels { get; protected set; }

        public ProductParameterApp ProductParameter { get; private set; }

        /// <summary>
        /// The actual product item.
        /// </summary>
        public ProductItem ProductItem { get; private set; }

        public List<ParameterValueApp> ParameterValueList { get; private set; }

        public ICommand CloseCommand { get; }

        public IImage BackImage => CommonImageRessource.ICON_NAV_BACK;

        public ICommand MapCommand { get; }

        public IImage MapImage => CommonImageRessource.ICON_NAV_MAP;

        public ITextResource DoneButtonLabel => SELECT;

        public virtual ButtonColorsModel DoneButtonColors => ButtonColorsModel.DEFAULT;

        public IDataSource<SinglePriceLevelModel> PriceLevels
        {
            get => Get<IDataSource<SinglePriceLevelModel>>();
            protected set => Set(value);
        }

        public bool IsSelectionValid 
        { 
            get => Get<bool>();
            protected set => Set(value);
        }

        public int SelectedPosition
        {
            get => Get<int>();
            set
            {
                // Only positions inside PriceLevels are stored. A null PriceLevels makes the
                // comparison false, so nothing is stored.
                if (value >= 0 && value < PriceLevels?.Count)
                {
                    Set(value);
                    {           
                        var currentPriceLevel = PriceLevels[value];

                        // For a null entry the position is still stored, but the background,
                        // validity and _previousPosition are left unchanged.
                        if (currentPriceLevel != null)
                        {
                            BackgroundImage = currentPriceLevel.BackgroundImage;
                            // Example: with _previousPosition 1, setting position 2 on an
                            // unclickable level makes IsSelectionValid false and shows the dialog,
                            // because 1 differs from 2. Setting 2 again shows nothing.
                            CheckSelectable(currentPriceLevel);
                            _previousPosition = value;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Must run before either select command, since they read ProductItem, ProductParameter and
        /// PriceLevels.
        /// </summary>
        public virtual void Setup(ProductParameterApp productParameter, ProductItem productItem, List<ParameterValueApp> parameterValueList, bool limitedPriceLevels)
        {
            ProductParameter = productParameter;
            ProductItem = productItem;
            ParameterValueList = parameterValueList;
            LimitedPriceLevels = limitedPriceLevels;
        }

        /// <summary>
        /// A getter-only auto-property with no initializer, never assigned in this constructor, so
        /// it stays false.
        /// </summary>
        public override bool IsUserDismissable { get; }

        private string NotSelectableInfoText => GetResString(PRICE_LEVEL_DISABLED_INFO);

        public IImage BackgroundImage
        {
            get => Get<IImage>();
            private set => Set(value);
        }

        public ICommand SelectItemCommand { get; }

        public string SelectButtonTestAutomationId => (string)UITestAutomation.PriceLevelView.SelectButtonTestAutomationId;

        public ICommand SelectPriceLevelCommand { get; }

        /// <summary>
        /// As async void, it is not awaited by the setter. The setter stores _previousPosition and
        /// returns while the dialog may still be open.
        /// </summary>
        private async void CheckSelectable(SinglePriceLevelModel currentPriceLevel)
        {
            IsSelectionValid = currentPriceLevel.Clickable;
            if (!currentPriceLevel.Clickable && _previousPosition != SelectedPosition)
            {
                var infoModel = CoreApp.GetService<IInfoDialogViewModel>();
                infoModel.Setup(NotSelectableInfoText, NotSelectableInfoText, UITestAutomation.NOT_SELECTABLE);
                await Presenter.PresentDialogAsync(infoModel);
            }
        }
    }
}
