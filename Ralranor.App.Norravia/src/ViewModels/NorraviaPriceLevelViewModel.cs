/*
 * Builds the selectable price levels from the PriceLevelParameter entries, picking an icon for
 * each by its id. The current price level of the product is preselected. When limiting is on, a
 * level is enabled only if the zone of the chosen start station appears in the station lists A, B
 * or C that the level covers. Setup runs the base setup and then rebuilds the list, replacing
 * PriceLevels and SelectedPosition.
 */
using Ralranor.App.Norravia.Theme;
using Ralranor.App.Norravia.Utilities;
using Ralranor.App.Common.Commands;
using Ralranor.App.Common.ProductPresentation.ProductDialog;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Common.Services;
using Ralranor.App.Common.SpecialTickets;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.Module.PurchaseConfiguration;
using System.Collections.Generic;
using System.Linq;

namespace Ralranor.App.Norravia.ViewModels
{
    /// <summary>
    /// Price level selection that enables only the fare zones matching the start station.
    /// </summary>
    public class NorraviaPriceLevelViewModel : PriceLevelViewModel, INorraviaPriceLevelViewModel
    {
        /// <summary>
        /// Supplies the zone lists for identifiers A, B and C that decide which levels are enabled.
        /// </summary>
        private readonly NorraviaProductServiceExtension _productServiceExtension;

        /// <inheritdoc/>
        public NorraviaPriceLevelViewModel(
            Core.Architecture.ICoreApp coreApp,
            ICommonProductService productService,
            IBundleTicketService bundleTicketService,
            IStripesTicketService stripesTicketService,
            IGlobalCommands globalCommands,
            NorraviaProductServiceExtension norraviaProductServiceExtension
        )
            : base(coreApp, productService, bundleTicketService, stripesTicketService, globalCommands) => _productServiceExtension = norraviaProductServiceExtension;

        /// <inheritdoc/>
        public override void Setup(ProductParameterApp productParameter, ProductItem productItem, List<ParameterValueApp> parameterValueList, bool limitedPriceLevels)
        {
            base.Setup(productParameter, productItem, parameterValueList, limitedPriceLevels);
            // Runs after base.Setup and rebuilds PriceLevels and SelectedPosition from the state
            // that base.Setup leaves.
            CreatePriceLevelParameters();
        }

        /// <inheritdoc/>
        protected sealed override void CreatePriceLevelParameters()
        {
            // Indices in this filtered list, not in ParameterValueList, become the positions used
            // for SelectedPosition.
            var priceLevels = this.ParameterValueList.Where(xd => xd is PriceLevelParameter).Cast<PriceLevelParameter>().ToList();

            List<SinglePriceLevelModel>
                priceModels =
                    new List<SinglePriceLevelModel>();
            // Null when the product has no start parameter or its selected value is not a
            // StartParameter.
            var startStation = ProductItem?.Parameters?.FirstOrDefault(p => p.Type == ParamOnScreenTypeType.StartParameter)?.SelectedValue as StartParameter;

            if (startStation == null)
            {
                // Without a start station, limiting is switched off, so every level below is
                // enabled.
                LimitedPriceLevels = false;
            }

            var stationListA = _productServiceExtension.GetStationList(StationIdentifier.A);
            var stationListB = _productServiceExtension.GetStationList(StationIdentifier.B);
            var stationListC = _productServiceExtension.GetStationList(StationIdentifier.C);

            // Stays 0 when no level matches the product's PriceLevelId, so the first entry is
            // selected.
            int selectedIdx = 0;
            for (int i = 0; i < priceLevels.Count; i++)
            {
                var element = priceLevels[i];
                // Ids 56 and 81 get the BC icon, 57 and 82 the ABC icon, and every other id the AB
                // icon.
                IImage icon = element.Id == "56" || element.Id == "81" ? NorraviaImageRessource.IMG_PRICELEVEL_BC : element.Id == "57" || element.Id == "82" ? NorraviaImageRessource.IMG_PRICELEVEL_ABC : NorraviaImageRessource.IMG_PRICELEVEL_AB;
                bool selectedItem = false;
                // With duplicate ids, the last match sets selectedIdx, although each matching
                // entry is marked selected.
                if (ProductItem?.PriceLevelId == element.Id)
                {
                    selectedIdx = i;
                    selectedItem = true;
                }

                if (LimitedPriceLevels)
                {
                    // Null-safe, so a missing station gives a null zone that is looked up in the
                    // lists as is.
                    var stationZone = startStation?.Station.Zone;
                    // Example: a zone found only in list C disables 55 but enables 56 and 57. Any
                    // id other than 55, 56 and 57, including 81 and 82, is always disabled while
                    // limiting is on.
                    if (element.Id == "55")// norravia ab
                    {
                        if (stationListA.Contains(stationZone) || stationListB.Contains(stationZone))
                        {
                            priceModels.Add(new SinglePriceLevelModel(element, true, selectedItem, icon));
                        }
                        else
                        {
                            priceModels.Add(new SinglePriceLevelModel(element, false, selectedItem, icon));
                        }
                    }
                    else if (element.Id == "56")// norravia bc
                    {
                        if (stationListB.Contains(stationZone) || stationListC.Contains(stationZone))
                        {
                            priceModels.Add(new SinglePriceLevelModel(element, true, selectedItem, icon));
                        }
                        else
                        {
                            priceModels.Add(new SinglePriceLevelModel(element, false, selectedItem, icon));
                        }
                    }
                    else if (element.Id == "57")// norravia abc
                    {
                        if (stationListA.Contains(stationZone) || stationListB.Contains(stationZone) || stationListC.Contains(stationZone))
                        {
                            priceModels.Add(new SinglePriceLevelModel(element, true, selectedItem, icon));
                        }
                        else
                        {
                            priceModels.Add(new SinglePriceLevelModel(element, false, selectedItem, icon));
                        }
                    }
                    else //default product
                    {
                        priceModels.Add(new SinglePriceLevelModel(element, false, selectedItem, icon));
                    }
                }
                else
                {
                    // With limiting off, every level is enabled.
                    priceModels.Add(new SinglePriceLevelModel(element, true, selectedItem, icon));
                }
            }

            PriceLevels = new InMemoryDataSource<SinglePriceLevelModel>(priceModels);
            SelectedPosition = selectedIdx;
        }
    }
}
