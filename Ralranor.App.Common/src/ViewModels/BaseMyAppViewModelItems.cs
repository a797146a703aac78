/*
 * Builds the entries of a navigation menu: about, help, logout, profile, payment methods, route
 * map and settings. Each builder gives its item the same background and icon colours, a divider, a
 * test automation id, a title looked up through IResourcesCacheService and an icon, and then
 * assigns ButtonCommand. Titles are resolved when the item is built. Services used inside a
 * command's lambda are resolved from coreApp each time the button is pressed. Callers pass in a
 * delegate for actions that depend on their own state: the help and settings view models and the
 * logout routine.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.App.Common.AuslagernTicketingModul;
using Ralranor.App.Common.Commands;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.Payment;
using Ralranor.App.Common.Theme;
using Ralranor.App.Common.ViewModels.Settings;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Module.Ticketing;
using static Ralranor.App.UITest.Shared.UITestAutomation;

namespace Ralranor.App.Common.ViewModels
{
    public static class BaseMyAppViewModelItems
    {
        /// <summary>
        /// The about item passes the styled item to AsyncCommand as its owner, like every other
        /// item here, and leaves the actual about handling to ITermsHelper.OpenAboutCommand.
        /// </summary>
        public static StyledNavigationMenuItem GetAboutItem(ICoreApp coreApp)
        {
            var buttonItemColorsModel = new ButtonItemColorsModel
            {
                BackgroundColor = CommonColor.MyAppItemBackground,
                TitleImageColor = CommonColor.ButtonItemHeader
            };

            var styledItem = new StyledNavigationMenuItem(buttonItemColorsModel)
            {
                TestAutomationId = MyAppView.AboutButtonTestAutomationId,
                ShowDivider = true,
                Title = coreApp.GetService<IResourcesCacheService>().GetResString(Text.ABOUT),
                TitleImageResource = CommonImageRessource.ICON_SETTINGS_ABOUT
            };


            styledItem.ButtonCommand = new AsyncCommand(styledItem, async () =>
            {
                await coreApp.GetService<ITermsHelper>().OpenAboutCommand();
            });

            return styledItem;
        }

        /// <summary>
        /// helpVm is invoked on each press, so a new or changed help view model can be supplied on
        /// every tap.
        /// </summary>
        public static StyledNavigationMenuItem GetHelpItem(ICoreApp coreApp, Func<IViewModel> helpVm)
        {
            var buttonItemColorsModel = new ButtonItemColorsModel
            {
                BackgroundColor = CommonColor.MyAppItemBackground,
                TitleImageColor = CommonColor.ButtonItemHeader
            };

            var styledItem = new StyledNavigationMenuItem(buttonItemColorsModel)
            {
                TestAutomationId = MyAppView.HelpButtonTestAutomationId,
                ShowDivider = true,
                Title = coreApp.GetService<IResourcesCacheService>().GetResString(Text.HELP),
                TitleImageResource = CommonImageRessource.ICON_SETTINGS_HELP
            };

            styledItem.ButtonCommand = new AsyncCommand(styledItem, async () =>
            {
                // If the delegate is null or returns null, the press does nothing and no dialog is
                // presented.
                IViewModel vm = helpVm?.Invoke() ?? null;

                if (vm != null)
                    await coreApp.GetService<IPresenter>().PresentDialogAsync(vm);
            });

            return styledItem;
        }

        /// <summary>
        /// Logging out is entirely up to the caller's logOut delegate, which is awaited so the
        /// command stays busy until it finishes.
        /// </summary>
        public static StyledNavigationMenuItem GetLogOutButton(ICoreApp coreApp, Func<Task> logOut)
        {
            var buttonItemColorsModel = new ButtonItemColorsModel
            {
                BackgroundColor = CommonColor.MyAppItemBackground,
                TitleImageColor = CommonColor.ButtonItemHeader
            };

            var styledItem = new StyledNavigationMenuItem(buttonItemColorsModel)
            {
                TestAutomationId = MyAppView.LogOutButtonId,
                ShowDivider = true,
                Title = coreApp.GetService<IResourcesCacheService>().GetResString(Text.LOGOUT),
                TitleImageResource = CommonImageRessource.ICON_NAV_CLOSE
            };

            styledItem.ButtonCommand = new AsyncCommand(styledItem, async () =>
            {
                await logOut.Invoke();
            });

            return styledItem;
        }

        public static StyledNavigationMenuItem GetMyProfileItem(ICoreApp coreApp)
        {
            var buttonItemColorsModel = new ButtonItemColorsModel
            {
                BackgroundColor = CommonColor.MyAppItemBackground,
                TitleImageColor = CommonColor.ButtonItemHeader
            };

            var styledItem = new StyledNavigationMenuItem(buttonItemColorsModel)
            {
                TestAutomationId = MyAppView.MyProfileTestAutomationId,
                ShowDivider = true,
                Title = coreApp.GetService<IResourcesCacheService>().GetResString(Text.MY_PROFILE),
                TitleImageResource = CommonImageRessource.ICON_SETTINGS_PROFILE
            };

            styledItem.ButtonCommand = new AsyncCommand(styledItem, async () =>
            {
                // The profile is opened with the MyApp route, so the profile flow can tell which
                // entry point it was reached from.
                await coreApp.GetService<IUserService>().OpenProfile(MyProfileInitializationRoute.MyApp);
            });

            return styledItem;

        }

        /// <summary>
        /// vmTitle is accepted but not used by the item built here.
        /// </summary>
        public static StyledNavigationMenuItem GetPayMethodsButton(ICoreApp coreApp, IPaymentHelper paymentHelper, string vmTitle)
        {
            var buttonItemColorsModel = new ButtonItemColorsModel
            {
                BackgroundColor = CommonColor.MyAppItemBackground,
                TitleImageColor = CommonColor.ButtonItemHeader
            };

            var styledItem = new StyledNavigationMenuItem(buttonItemColorsModel)
            {
                TestAutomationId = MyAppView.PayMethodsTestAutomationId,
                ShowDivider = true,
                Title = coreApp.GetService<IResourcesCacheService>().GetResString(Text.PAYMETHODS),
                TitleImageResource = CommonImageRessource.ICON_PAYMENTS_METHODS,
            };

            styledItem.ButtonCommand = new AsyncCommand(styledItem, async () =>
            {
                // Stored pay methods are read from the offline source first, so the decision below
                // does not wait on a network load.
                var payMethodModels = await paymentHelper.GetPayMethodModelsOfflineAsync();
                // The list view model is created before the branch because it is needed either
                // way: it is presented directly, or passed to the register view model and possibly
                // presented afterwards.
                var payMethodsVm = paymentHelper.CreatePayMethodsViewModel(PayMethodsViewModelInitType.Default);

                // The list is shown when at least one pay method is stored, or when a load is
                // still running and may yet fill the list. With zero stored methods and no load
                // running, the user is first sent to register one.
                if (payMethodModels.Any() || paymentHelper.LoadingPayMethodsInProgress)
                {
                    await coreApp.GetService<IPresenter>().PresentDialogAsync(payMethodsVm);
                }
                else
                {
                    var registerVm = paymentHelper.CreateRegisterPayMethodViewModel(payMethodsVm);

                    await coreApp.GetService<IPresenter>().PresentDialogAsync(registerVm);

                    // The offline methods are read again after the register dialog call returns.
                    // The list dialog is then shown only if registration produced at least one
                    // method; if nothing was added, the flow simply ends.
                    var updatedPayMethodModels = await paymentHelper.GetPayMethodModelsOfflineAsync();

                    if (updatedPayMethodModels.Any())
                        await coreApp.GetService<IPresenter>().PresentDialogAsync(payMethodsVm);
                }

            });

            return styledItem;
        }

        
        public static StyledNavigationMenuItem GetRouteMapButton(ICoreApp coreApp)
        {
            var buttonItemColorsModel = new ButtonItemColorsModel
            {
                BackgroundColor = CommonColor.MyAppItemBackground,
                TitleImageColor = CommonColor.ButtonItemHeader
            };

            var styledItem = new StyledNavigationMenuItem(buttonItemColorsModel)
            {
                TestAutomationId = MyAppView.RouteNetworkTestAutomationId,
                ShowDivider = true,
                Title = coreApp.GetService<IResourcesCacheService>().GetResString(Text.ROUTE_NETWORK_MAP),
                TitleImageResource = CommonImageRessource.ICON_NAV_MAP

            };

            // The route map item does not build its own command: it takes a shared command from
            // IGlobalCommands, passing the item as the command's owner.
            styledItem.ButtonCommand = coreApp.GetService<IGlobalCommands>().GetOpenRouteMapCommand(styledItem);

            return styledItem;
        }

        public static StyledNavigationMenuItem GetSettingsItem(ICoreApp coreApp, Func<ISettingsViewModel> settingsVm)
        {
            var buttonItemColorsModel = new ButtonItemColorsModel
            {
                BackgroundColor = CommonColor.MyAppItemBackground,
                TitleImageColor = CommonColor.ButtonItemHeader
            };

            var styledItem = new StyledNavigationMenuItem(buttonItemColorsModel)
            {
                TestAutomationId = MyAppView.SettingButtonTestAutomationId,
                ShowDivider = true,
                Title = coreApp.GetService<IResourcesCacheService>().GetResString(Text.SETTINGS),
                TitleImageResource = CommonImageRessource.ICON_SETTINGS_SETTINGS
            };

            styledItem.ButtonCommand = new AsyncCommand(styledItem, async () =>
            {
                // As with help, the settings view model comes from the caller's delegate on each
                // press, and a null delegate or null result means no dialog is shown.
                ISettingsViewModel vm = settingsVm?.Invoke() ?? null;
                if (vm != null)
                    await coreApp.GetService<IPresenter>().PresentDialogAsync(vm);
            });

            return styledItem;
        }
    }
}
