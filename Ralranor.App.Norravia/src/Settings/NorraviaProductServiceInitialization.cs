/*
 * Prepares the ticketing product service for this app. One method fills the shared static
 * ParameterConfig with labels, icons and colors, and the other builds a fresh product service
 * config from the given app. The two methods share no state here and can be called in either
 * order.
 */
using System.Collections.Generic;

using Ralranor.App.Common.ProductPresentation;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Common.Theme;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.Ticketing.ProductService;

namespace Ralranor.App.Norravia.Settings
{
	/// <summary>
	/// Has only static members, so callers use it without creating an instance.
	/// </summary>
	public class NorraviaProductServiceInitialization
	{
		/// <summary>
		/// Writes static ParameterConfig members, so it should run once before any parameter view
		/// is built.
		/// </summary>
		public static void CreateParameterConfig()
		{
			ParameterConfig.ImmediatelyString = Text.LBL_BEGIN_IMMEDIATELY;
			ParameterConfig.PleaseSelectString = Text.PLEASE_SELECT;
			ParameterConfig.PleaseEnterString = Text.PLEASE_ENTER;
			ParameterConfig.FullyEnteredString = Text.FULLY_ENTERED;
			ParameterConfig.NotRequiredString = Text.NOT_REQUIRED;

			// Icons and colors come from the common theme resources, not from this app's own image
			// or color resources.
			ParameterConfig.LocationImage = CommonImageRessource.ICON_PARAMTYPE_LOCATE;
			ParameterConfig.WarningIcon = CommonImageRessource.ICON_WARNING;
			ParameterConfig.ActiveImage = CommonImageRessource.ICON_CHECKMARK_ACTIVE;
			ParameterConfig.InactiveImage = CommonImageRessource.ICON_CHECKMARK_INACTIVE;

			ParameterConfig.DefaultTextColor = CommonColor.ProductParameterText;
			ParameterConfig.DefaultHeaderColor = CommonColor.ProductParameterHeader;

			ParameterConfig.InactiveTextColor = CommonColor.ProductParameterTextInactive;
			ParameterConfig.AttentionTextColor = CommonColor.ProductParameterError;
		}

		/// <summary>
		/// Returns a new config per call; the station search radius 811 and the flags are fixed for
		/// this operator.
		/// </summary>
		public static ProductServiceConfig GetProductServiceConfig(ICoreApp coreApp)
		{
			// HideEmptyParams is set by an object initializer, so it is assigned after the
			// constructor has run with the named flags.
			var productServiceConfig = new DefaultProductServiceConfig(
				coreApp: coreApp,
				useCacheDatabase: true,
				useValidityParameterAsTitle: true,
				usesTicketShopWithOnlyPauschalTickets: false,
				stationSearchRadius: 811,
				hasTicketHolderParameter: false,
				showEmptyProductGroups: false)
			{
				HideEmptyParams = new List<ParamOnScreenTypeType> { ParamOnScreenTypeType.Single, ParamOnScreenTypeType.Withholder },
			};

			return productServiceConfig;
		}
	}
}
