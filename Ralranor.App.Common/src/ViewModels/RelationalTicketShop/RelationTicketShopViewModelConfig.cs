/*
 * Settings for a relation ticket shop tab: images and header texts for the start, destination and
 * via fields, a horizontal scrolling limit, empty-state options, optional deep-link stations and
 * an initialization type. The copy constructor builds a new config from an existing one.
 */
using Ralranor.App.Common.ViewModels.TabViewModel;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.Api.Core.Contracts;

namespace Ralranor.App.Common.ViewModels.RelationalTicketShop
{
    public class RelationTicketShopViewModelConfig : TabViewModelConfig
    {
        /// <summary>
        /// The copy is shallow: image and text resources are shared with configToCopy, not cloned.
        /// The four deep-link properties are not assigned, so they start null in the copy.
        /// TabViewModelConfig members are not assigned here either, so they keep whatever the base
        /// constructor sets.
        /// </summary>
        public RelationTicketShopViewModelConfig(RelationTicketShopViewModelConfig configToCopy)
        {
            FillDestinationWithStartStationAtFirstSelection = configToCopy.FillDestinationWithStartStationAtFirstSelection;
            SwapImage = configToCopy.SwapImage;
            StartImage = configToCopy.StartImage;
            DestinationImage = configToCopy.DestinationImage;
            ViaImage = configToCopy.ViaImage;
            NoInputText = configToCopy.NoInputText;
            StartStationHeaderText = configToCopy.StartStationHeaderText;
            DestinationStationHeaderText = configToCopy.DestinationStationHeaderText;
            ViaHeaderText = configToCopy.ViaHeaderText;
            MaxNumberItemsForHorizontalScrolling = configToCopy.MaxNumberItemsForHorizontalScrolling;
            ShowEmptyRelationImage = configToCopy.ShowEmptyRelationImage;
            InitilizationType = configToCopy.InitilizationType;
        }

        public RelationTicketShopViewModelConfig()
        {
        }

        public bool FillDestinationWithStartStationAtFirstSelection { get; set; }
        public IImage SwapImage { get; set; }
        public IImage StartImage { get; set; }
        public IImage DestinationImage { get; set; }
        public IImage ViaImage { get; set; }
        public ITextResource NoInputText { get; set; }
        public ITextResource StartStationHeaderText { get; set; }
        public ITextResource DestinationStationHeaderText { get; set; }
        public ITextResource ViaHeaderText { get; set; }
        public int MaxNumberItemsForHorizontalScrolling { get; set; }
        public bool ShowEmptyRelationImage { get; set; }

        #region For deep links
        /// <summary>
        /// Start and destination station ids and names for deep links.
        /// </summary>
        public string DeepLinkStartStationId { get; set; }
        public string DeepLinkStartStationName { get; set; }
        public string DeepLinkDestinationStationId { get; set; }
        public string DeepLinkDestinationStationName { get; set; }
        #endregion 
        /// <summary>
        /// Copied by the copy constructor, unlike the deep-link values above.
        /// </summary>
        public RelationTicketShopInitializationType InitilizationType { get; set; }
    }
}
