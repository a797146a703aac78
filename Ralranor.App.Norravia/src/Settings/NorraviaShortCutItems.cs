/*
 * Builds the home screen shortcuts: single trip ticket, 24 hour ticket and wallet. Each shortcut's
 * action closes open dialogs and then switches the main view to a tab. The ticket shortcuts go
 * through OpenProductDisplay, which finds the matching product group in the ticket shop and opens
 * its product dialog. One shared flag makes the three actions skip a tap while another shortcut
 * action is still running.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Ralranor.App.Norravia.Theme;
using Ralranor.App.Common.ProductPresentation;
using Ralranor.App.Common.ProductPresentation.ProductDialog;
using Ralranor.App.Common.Utilities;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.BaseClasses;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.Ticketing.ProductService;
using Ralranor.Api.Core.Contracts;
using ProductPresentation = Ralranor.App.Common.ProductPresentation.ProductPresentation;

namespace Ralranor.App.Norravia.Settings
{
	public class NorraviaShortCutItems : IAppShortCutsProvider
	{
		private readonly ICoreApp _coreApp;
		private readonly IResourcesCacheService _resourcesCacheService;
		/// <summary>
		/// Shared by all three shortcut actions. It is set before the first await and cleared at
		/// the end, so a second tap during that time does nothing.
		/// </summary>
		private bool _shortcutActionInExecution;

		public NorraviaShortCutItems(ICoreApp coreApp, IResourcesCacheService resourcesCacheService)
		{
			_coreApp = coreApp;
			_resourcesCacheService = resourcesCacheService;
			_shortcutActionInExecution = false;
		}

		private string GetResString(ITextResource resEnum)
		{
			return _resourcesCacheService.GetResString(resEnum);
		}

		public List<IShortCutSingleItem> GetShortCutItems()
		{
			var shortCuts = new List<IShortCutSingleItem>();

			string textSingle = GetResString(NorraviaText.LBL_PG_SINGLE_TRIP_TICKETS);
			// A shortcut is added only when its resource text is not blank, so the returned list
			// can hold zero to three items.
			if (!string.IsNullOrWhiteSpace(textSingle))
			{
				shortCuts.Add(new BaseShortCutSingleItem(NorraviaShortCutItemTypes.Singletrip, textSingle, "", NorraviaImageRessource.ICON_3DTOUCH_TICKET_SINGLE.Name, async () =>
				{
					if (!_shortcutActionInExecution)
					{
						_shortcutActionInExecution = true;
						var productService = _coreApp.GetService<IProductService>();
						var timeService = _coreApp.GetService<ITimeService>();
						// The tariff version valid at the server's current time for "VBB" picks
						// which product group definition is looked up.
						var tariffVersion = productService.GetPossibleTariffVersion("VBB", timeService.CurrentServerTime);
						await OpenProductDisplay(productService.FindProductGroupType("SINGLE_TRIP_TICKETS", "VBB", tariffVersion));
						_shortcutActionInExecution = false;
					}
				}));
			}

			string textDay = GetResString(NorraviaText.LBL_PG_24H_KARTE);
			if (!string.IsNullOrWhiteSpace(textDay))
			{
				shortCuts.Add(new BaseShortCutSingleItem(NorraviaShortCutItemTypes.Dayticket, textDay, "", NorraviaImageRessource.ICON_3DTOUCH_TICKET_DAY.Name, async () =>
				{
					if (!_shortcutActionInExecution)
					{
						_shortcutActionInExecution = true;
						var productService = _coreApp.GetService<IProductService>();
						var timeService = _coreApp.GetService<ITimeService>();
						var tariffVersion = productService.GetPossibleTariffVersion("VBB", timeService.CurrentServerTime);
						await OpenProductDisplay(productService.FindProductGroupType("24H_KARTE", "VBB", tariffVersion));
						_shortcutActionInExecution = false;
					}
				}));
			}

			string textWallet = GetResString(Text.WALLET_TITLE);
			if (!string.IsNullOrWhiteSpace(textWallet))
			{
				shortCuts.Add(new BaseShortCutSingleItem(NorraviaShortCutItemTypes.Wallet, textWallet, "", NorraviaImageRessource.ICON_3DTOUCH_WALLET.Name, async () =>
				{
					if (!_shortcutActionInExecution)
					{
						_shortcutActionInExecution = true;
						await _coreApp.GetService<IPresenter>().DismissAllDialogsAsync();
						var mainViewModel = _coreApp.GetService<IPresenter>()?.MainPresentation?.ViewModel as IMainViewModel;
						if (mainViewModel != null)
						{
							// Only a tab index of zero or more is applied; otherwise the current
							// tab stays.
							var index = mainViewModel.Tabs.GetTabIndex<IWalletViewModel>();
							if (index >= 0)
							{
								mainViewModel.CurrentTabIndex = index;
							}
						}
						_shortcutActionInExecution = false;
					}
				}));
			}

			return shortCuts;
		}

		private async Task OpenProductDisplay(Module.PurchaseConfiguration.ProductGroupType type)
		{
			// Runs before the tab switch so the ticket shop is not hidden behind an open dialog.
			await _coreApp.GetService<IPresenter>().DismissAllDialogsAsync();
			var mainViewModel = _coreApp.GetService<IPresenter>()?.MainPresentation?.ViewModel as IMainViewModel;
			if (mainViewModel != null)
			{
				var tsvm = mainViewModel.Tabs.FirstOrDefault(f => f is ITicketShopViewModel) as ITicketShopViewModel;
				var index = mainViewModel.Tabs.GetTabIndex<ITicketShopViewModel>();
				// The tab is switched even when no product group is found later, or when the type
				// is null.
				mainViewModel.CurrentTabIndex = index;
				if (tsvm != null && type != null)
				{
					ProductPresentation.ProductGroupTypeModel groupType = null;
					// Waits until the shop has finished loading, so GroupPresentations is filled
					// before the search.
					await tsvm.InitializationTcs.Task;
					// The first product whose group Id equals the requested type's Id wins. The
					// inner break only leaves the product loop, and the check below stops the
					// outer loop.
					foreach (var group in tsvm.GroupPresentations)
					{
						foreach (var item in group.ProductList.OfType<ProductPresentation.ProductGroupTypeModel>())
						{
							if (item.ProductGroupRefType.Id == type.Id)
							{
								groupType = item;
								break;
							}
						}
						if (groupType != null)
						{
							break;
						}
					}
					if (groupType != null)
					{
						var productDialog = _coreApp.GetService<IProductDisplayViewModel>();
						// Opens the product page as a tile visit, with null passed as the third
						// Setup argument.
						productDialog.Setup(groupType, Core.UserTracking.ProductPageVisitType.Tile, null);
						// Shown as a non-blocking dialog over the ticket shop tab.
						await _coreApp.GetService<IPresenter>().PresentNonBlockingDialogAsync(productDialog);
					}
				}
			}
		}
	}
}
