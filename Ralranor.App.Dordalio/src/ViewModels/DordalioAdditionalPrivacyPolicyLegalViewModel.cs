/*
 * Legal dialog that shows the additional privacy notice: the constructor sets up the AgbAvt
 * document with the additional data protection item and a UI test id, and the content file name is
 * overridden.
 */
using Ralranor.App.Common.ViewModels.LegalViewModel;
using Ralranor.App.Core.Architecture;
using Ralranor.App.UITest.Shared;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Module.VasWebApi.Contracts;

namespace Ralranor.App.Dordalio.ViewModels
{
	public class DordalioAdditionalPrivacyPolicyLegalViewModel : LegalViewModel
	{
		public DordalioAdditionalPrivacyPolicyLegalViewModel(IAppContext app)
			: base(app.Resolve<ICoreApp>(), app.Resolve<ITicketingServiceApp>(), app.Resolve<IPlatformResourceService>(), app.Resolve<ISystemInfoHelper>(),
				app.Resolve<IFeatureFlags>(), app.Resolve<IConnectivityChecker>(), app.Resolve<IVasWebApi>())
		{
			Setup(LegalDocument.AgbAvt, LegalAdditionalItems.DatenschutzHinweisAdditional);
			this.TestAutomationId = (string)UITestAutomation.LegalView.ViewPrivacyPolicyTestAutomationId;
		}

		/// <summary>
		/// Ignores its argument and returns one fixed name for any document.
		/// </summary>
		protected override string ContentFileName(LegalDocument legalDocument)
		{
			return "DSE_TRAVEL_ENQUIRY";
		}
	}
}
