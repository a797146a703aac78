/*
 * Group model for the relational product shop. It carries the priced products found for its group
 * and decides whether the notice for an empty result is shown.
 */
using System.Collections.Generic;
using System.Linq;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.UITest.Shared;
using static Ralranor.App.UITest.Shared.UITestAutomation;


namespace Ralranor.App.Common.ProductPresentation.ProductPresentation
{
    public class RelationalGroupModel : GroupModelBase
    {
        private readonly bool _overlayEnabled;

        public RelationalGroupModel(ICoreApp coreApp, ProductPresentationGroup productPresentationGroup, IEnumerable<PricedProduct> products , Id testAutomationId, bool overlayEnabled) : base(coreApp, productPresentationGroup, testAutomationId)
        {
            Products = products;
            _overlayEnabled = overlayEnabled;
        }

        /// <summary>
        /// Arrow right icon on the right side of the button
        /// </summary>
        public IImage ArrowRight => Theme.CommonImageRessource.ICON_ARROW_RIGHT;

        /// <summary>
        /// Image color for the group
        /// </summary>
        public IColor GroupImageBackgroundColor => Theme.CommonColor.ProductRelationalGroupImageBackground;

        /// <summary>
        /// Hides the inherited Products member with the priced products passed to the constructor.
        /// </summary>
        public new IEnumerable<PricedProduct> Products { get; }

        /// <summary>
        /// Visible only when the overlay is enabled and Products is non-null but empty. A null list
        /// counts as having products and stays invisible.
        /// </summary>
        public VisibilityState NoProductsVisibility => Products?.Any() != false || _overlayEnabled == false ? VisibilityState.Invisible : VisibilityState.Visible;
    }
}
