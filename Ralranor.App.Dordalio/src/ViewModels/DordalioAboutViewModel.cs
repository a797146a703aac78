/*
 * Builds the Dordalio About screen on top of the shared about view model. It sets the title and
 * appends an imprint item and an additional data protection item, each of which opens its own
 * dialog view model when tapped. It removes the base privacy policy and terms items when the
 * ticketing session has no email. All base dependencies are resolved from the passed app context
 * before the constructor body runs.
 */
using System;
using Ralranor.App.Common.Extensions;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.Theme;
using Ralranor.App.Common.ViewModels.LegalViewModel;
using Ralranor.App.Common.ViewModels.Settings;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.UITest.Shared;
using Ralranor.App.UITest.Shared.Dordalio;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface;
using Ralranor.App.Core.Menus;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Common.Commands;
using Ralranor.App.Module.TicketingApp;

namespace Ralranor.App.Dordalio.ViewModels
{
	public class DordalioAboutViewModel : AboutViewModel
	{
		/// <summary>
		/// Reads CoreApp.Current on every access instead of keeping the constructor argument; the
		/// constructor body and both button commands use it.
		/// </summary>
		protected IAppContext App => CoreApp.Current;
		public DordalioAboutViewModel(IAppContext app)
			: base(app.Resolve<ICoreApp>(), app.Resolve<ITicketingServiceApp>(), app.Resolve<ITimeService>(), app.Resolve<IPlatformService>(),
				app.Resolve<ITimeAndDatePickerService>(), app.Resolve<ITermsHelper>(), app.Resolve<IKeyValueDatabase>(), app.Resolve<IConfiguration>())
		{
			this.Title = this.App.GetResString(Module.Ticketing.Text.ABOUT);
			// The imprint dialog view model is created anew on each tap, so no state carries over
			// between openings.
			AsyncCommand imprintCommand = new AsyncCommand(async delegate ()
			{
				await this.App.Presenter.PresentDialogAsync(new DordalioImprintViewModel(this.App, null));
			});
			StyledNavigationMenuItem imprintButton = new StyledNavigationMenuItem()
			{
				Title = this.App.GetResString(Module.Ticketing.Text.LEGAL_DESCRIPTION),
				NavImageResource = CommonImageRessource.ICON_ARROW_RIGHT,
				ButtonCommand = imprintCommand,
				ShowDivider = true,
				TestAutomationId = (string)UITestAutomation.AboutView.ImprintButton
			};
			// The title is read once and shared by the menu item and, through the closure, by the
			// dialog it opens, so both show the same text.
			string additionalDataProtectionTitle = this.App.GetResString(DordalioText.ADDITIONAL_DATA_PROTECTION_TITLE);
			StyledNavigationMenuItem additionalDataProtectionButton = new StyledNavigationMenuItem();
			additionalDataProtectionButton.ShowDivider = true;
			additionalDataProtectionButton.Title = additionalDataProtectionTitle;
			additionalDataProtectionButton.NavImageResource = CommonImageRessource.ICON_ARROW_RIGHT;
			additionalDataProtectionButton.TestAutomationId = (string)UITestAutomation.AboutView.PrivacyPolicyButton;
			additionalDataProtectionButton.ButtonCommand = new AsyncCommand(async delegate ()
			{
				DordalioAdditionalPrivacyPolicyLegalViewModel privacyPolicyViewModel = new DordalioAdditionalPrivacyPolicyLegalViewModel(this.App)
				{
					Title = additionalDataProtectionTitle
				};
				await this.App.Presenter.PresentDialogAsync(privacyPolicyViewModel);
			});
			// Appended at the end of MenuItems, after any items placed there before this line.
			base.MenuItems.Add(imprintButton);
			base.MenuItems.Add(additionalDataProtectionButton);
			// Each link of the null-conditional chain yields null when it is missing, so no
			// resolved service, no session, no credentials, or an empty or whitespace email all
			// lead to the two base items being removed.
			if (string.IsNullOrWhiteSpace(this.App.Resolve<ITicketingService>()?.Session?.Credentials?.Email))
			{
				base.MenuItems.Remove(base.PrivacyPolicyButton);
				base.MenuItems.Remove(base.TermsButton);
			}
		}
	}
}
