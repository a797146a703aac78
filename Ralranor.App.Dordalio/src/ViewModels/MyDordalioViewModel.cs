/*
 * Drives the Dordalio account tab: it builds the logged-out and logged-in menus, wires the login
 * and registration commands to an overlay model, and offers a connectivity test dialog. Logout
 * goes through a check-in guard. When check-in is enabled and active, the user is warned and then
 * either forced through a check-out that must succeed before the base logout runs, or sent to the
 * check-in tab. After logout, when check-in is off, the ticket shop tab's products are cleared.
 * Overlay property changes are forwarded until dismissal, when the handler is removed and the
 * overlay disposed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using Ralranor.App.Common.Commands;
using Ralranor.App.Common.Extensions;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.Theme;
using Ralranor.App.Common.Utilities;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Common.ViewModels.RelationalTicketShop;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.PeldaVia.Contracts;
using Ralranor.App.PeldaVia.Models;
using Ralranor.App.PeldaVia.Models.EventArguments;
using Ralranor.App.Dordalio.Theme;
using Ralranor.App.UITest.Shared;
using Ralranor.App.UITest.Shared.Dordalio;
using Ralranor.App.Dordalio.Models;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Core.Logging;
using Ralranor.App.Dordalio.ViewModels.CiboViewModels;
using Ralranor.App.Dordalio.Settings;
using Ralranor.App.Common.Models;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.BaseClasses;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Contracts.UserInterface;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.UserTracking;
using Ralranor.App.Common.Payment;
using Ralranor.App.Module.TicketingApp.TicketingService;
using Ralranor.App.Module.TicketingApp;

namespace Ralranor.App.Dordalio.ViewModels
{
	/// <summary>
	/// Account tab for the Dordalio app. Logged-out users see only help and about; logged-in users
	/// get the full menu, and logout first checks for an active check-in.
	/// </summary>
	public class MyDordalioViewModel : BaseMyAppViewModel
	{
		protected IAppContext App => CoreApp.Current;
		/// <summary>
		/// Check-in service; its IsCheckedIn gates the logout warning, and its delegate events
		/// report the results of a forced check-out.
		/// </summary>
		private readonly IPeldaViaService _ciboService;
		/// <summary>
		/// Upper bound for waiting on a forced check-out result: 60000 ms, that is 60 seconds.
		/// </summary>
		private const int TimeoutInMs = 60000;

		public DordalioLoginRegistrationOverlayModel LoginRegistrationOverlay { get; }

		public VisibilityState TestConnectionButtonVisibility { get; set; }

		public ICommand TestConnectionButtonCommand { get; protected set; }

		public IColor BackgroundColor => DordalioColor.MyDordalioBackground;

		public IColor LogoColor => CommonColor.NavigationbarContent;

		public IImage DordalioLogo => DordalioImageRessource.ICON_NAVBAR_MYWTA;

		public override IImage TabIconResourceActive => DordalioImageRessource.ICON_NAVBAR_MYWTA;

		public override IImage TabIconResourceInactive => DordalioImageRessource.ICON_NAVBAR_MYWTA;

		public string TestConnectionButtonAutomationID => (string)UITestAutomation.MyAppView.TestConnectionButtonTestAutomationId;

		public override ITextResource TabText => DordalioText.MYWTA_TITLE;

		public MyDordalioViewModel(IAppContext app)
			: base(app.Resolve<ICoreApp>(), app.Resolve<IPaymentHelper>(), app.Resolve<IFeatureFlags>(), app.Resolve<IAccountService>(),
				app.Resolve<ITicketingServiceApp>(), app.Resolve<ILocalUserStorage>(), app.Resolve<IUserTracker>())
		{
			this.Title = this.App.GetResString(DordalioText.MYWTA_TITLE);
			this._ciboService = app.Resolve<IPeldaViaService>();
			// The overlay calls the base LoginSuccessful after a login, and its Register and Login
			// commands become this tab's commands, so both views trigger the same actions.
			this.LoginRegistrationOverlay = new DordalioLoginRegistrationOverlayModel(new Func<Task>(((BaseMyAppViewModel)this).LoginSuccessful));
			this.RegisterCommand = this.LoginRegistrationOverlay.RegisterCommand;
			this.LoginCommand = this.LoginRegistrationOverlay.LoginCommand;
			this.TestConnectionButtonCommand = new AsyncCommand(new Func<Task>(this.CheckConnectivity));
			this.TestConnectionButtonVisibility = VisibilityState.Collapsed;
			// Subscribed here and removed again in OnNotifyDismissAsync, so property changes are
			// forwarded only until the view is dismissed.
			this.LoginRegistrationOverlay.PropertyChanged += new PropertyChangedEventHandler(this.LoginRegistrationOverlayChanged);
			this.SetupDataSource();
		}

		protected override Task<bool> OnNotifyDismissAsync()
		{
			// Unsubscribes before disposing, so the overlay no longer holds a reference back to
			// this view model.
			this.LoginRegistrationOverlay.PropertyChanged -= new PropertyChangedEventHandler(this.LoginRegistrationOverlayChanged);
			this.LoginRegistrationOverlay.Dispose();
			return base.OnNotifyDismissAsync();
		}

		protected override Core.Architecture.ViewModel GetHelpViewModel()
		{
			return new DordalioHelpViewModel(this.App);
		}

		protected override MainViewModel GetMainViewModel()
		{
			return this.App.Resolve<MainViewModel>();
		}

		protected override SettingsViewModel GetSettingsViewModel()
		{
			return new DordalioSettingsViewModel(this.App);
		}

		public override async Task LogoutButtonCommand()
		{
			DordalioFeatureFlags featureFlags = this.FeatureFlags as DordalioFeatureFlags;
			// The check-in warning applies only when the feature flags are the Dordalio type,
			// check-in is enabled and a check-in is active. In every other case logout proceeds at
			// once.
			if (featureFlags != null && featureFlags.HasCiboNrw && this._ciboService.IsCheckedIn)
			{
				bool hasForceCheckout = featureFlags.HasCiboForceCheckOut;
				// ShowMessageAsync returns the index of the chosen button. 0 is the check-out or
				// force check-out button and 1 is Cancel, so any answer other than 0 leaves the
				// user logged in and changes nothing.
				if (await this.App.Presenter.ShowMessageAsync((hasForceCheckout ? this.App.GetResString(DordalioText.CIBO_CHECKEDIN_LOGOUT_WARNING_FORCE_CHECKOUT) : this.App.GetResString(DordalioText.CIBO_CHECKEDIN_LOGOUT_WARNING)), this.App.GetResString(Module.Ticketing.Text.MENTZSTATUS), UITestAutomation.CIBO_LOGOUT_WARNING, new string[2]
				{
					hasForceCheckout ? this.App.GetResString(DordalioText.CIBO_FORCE_CHECKOUT) : this.App.GetResString(DordalioText.CIBO_GO_TO_CHECKOUT),
					this.App.GetResString(Module.Ticketing.Text.CANCEL)
				}) == 0)
				{
					if (hasForceCheckout)
					{
						// The forced check-out runs as a command so the shared progress view model
						// can track it; the command's Successfull flag carries the outcome back to
						// the code below.
						AsyncCommand checkOutCmd = new AsyncCommand((Func<ICommand, object[], Task>)(async delegate(ICommand cmd, object[] p)
						{
							// Two completion sources, one for success and one for failure, turn
							// the service's events into tasks that can be awaited together.
							TaskCompletionSource<EventArgs> errorCheckOutTcs = new TaskCompletionSource<EventArgs>();
							TaskCompletionSource<EventArgs> checkOutTcs = new TaskCompletionSource<EventArgs>();
							EventArgs checkOutResult = null;
							RalranorCiboServiceResult<RalranorCheckOutResult> result = null;
							// Handlers are attached before ForceCheckOut is called, so an event
							// raised during that call is not missed; the finally block detaches
							// them on every path.
							this._ciboService.Delegate.OnDidCheckOutEvent += OnDidCheckOutEvent;
							this._ciboService.Delegate.OnCheckOutFailedEvent += OnCheckOutFailedEvent;
							this._ciboService.ForceCheckOut();
							try
							{
								// Waits on the success and failure tasks with the 60 second limit;
								// TrySetResult in the handlers makes any second event a no-op.
								checkOutResult = await new List<Task<EventArgs>>
								{
									checkOutTcs.Task,
									errorCheckOutTcs.Task
								}.TimeoutAfter<EventArgs>(TimeoutInMs);
							}
							catch (TimeoutException ex)
							{
								// On timeout both sources are cancelled and checkOutResult stays
								// null, so no result is built and the command ends unsuccessful.
								errorCheckOutTcs.TrySetCanceled();
								checkOutTcs.TrySetCanceled();
								Log.Error("CheckOut run into Timeout Exception " + ex.Message);
							}
							finally
							{
								this._ciboService.Delegate.OnDidCheckOutEvent -= OnDidCheckOutEvent;
								this._ciboService.Delegate.OnCheckOutFailedEvent -= OnCheckOutFailedEvent;
							}
							// A failure event carrying an error becomes an error result, and a
							// success event counts only when both its check-in and check-out data
							// are present. Any other outcome, such as a success event missing
							// either data set, leaves result null.
							if (checkOutResult is CiboErrorArgs ciboErrorArgs && ciboErrorArgs.Error != null)
							{
								result = RalranorCiboServiceResult<RalranorCheckOutResult>.CreateCiboError(ciboErrorArgs.Error);
							}
							else if (checkOutResult is CiboCheckOutArgs ciboCheckOutArgs && ciboCheckOutArgs.CheckInData != null && ciboCheckOutArgs.CheckOutData != null)
							{
								result = RalranorCiboServiceResult<RalranorCheckOutResult>.CreateSuccess(new RalranorCheckOutResult(ciboCheckOutArgs));
							}
							// True only when a result exists and reports Success, so a timeout or
							// an incomplete event keeps the user logged in.
							cmd.Successfull = result != null && result.Success;

							void OnCheckOutFailedEvent(object sender, CiboErrorArgs e)
							{
								errorCheckOutTcs.TrySetResult(e);
							}

							Task OnDidCheckOutEvent(object sender, CiboCheckOutArgs e)
							{
								checkOutTcs.TrySetResult(e);
								return Task.CompletedTask;
							}
						}));
						checkOutCmd.Status = CoreApp.Current.GetResString(DordalioText.CHECKOUT_IN_PROGESS);
						// Registered with the progress view model before it runs, together with
						// the status text set just above.
						CoreApp.GetService<ICommandProgressViewModel>().Command = checkOutCmd;
						await checkOutCmd.Execute(Array.Empty<object>());
						// The base logout runs only after a successful forced check-out; otherwise
						// the user stays logged in.
						if (checkOutCmd.Successfull)
						{
							await base.LogoutButtonCommand();
						}
					}
					else if (this.App.Presenter.MainViewModel is MainViewModel p)
					{
						int tabIndex = p.Tabs.GetTabIndex<DordalioCheckInAndCheckedInViewModel>();
						if (tabIndex >= 0)
						{
							p.CurrentTabIndex = tabIndex;
						}
					}
				}
			}
			else
			{
				await base.LogoutButtonCommand();
			}
		}

		protected override Task OnLogOut()
		{
			DordalioFeatureFlags featureFlags = this.FeatureFlags as DordalioFeatureFlags;
			// Products are cleared only when the flags are the Dordalio type with check-in
			// disabled and the main view model is a MainViewModel; otherwise logout leaves the
			// shop tab as it is.
			if (featureFlags != null && !featureFlags.HasCiboNrw && this.App.Presenter.MainViewModel is MainViewModel mainViewModel)
			{
				int tabIndex = mainViewModel.Tabs.GetTabIndex<IRelationalTicketShopViewModel>();
				// GetTabIndex gives -1 when no such tab exists; the type pattern then guards the
				// cast of the tab it found.
				if (tabIndex != -1 && mainViewModel.Tabs[tabIndex] is IRelationalTicketShopViewModel viewModel)
				{
					viewModel.ClearProducts();
				}
			}
			return Task.CompletedTask;
		}

		private async Task CheckConnectivity()
		{
			// One OK item is shared by whichever dialog the switch builds; its command dismisses
			// that dialog.
			ObservableList<MenuItem> menuItemList = new ObservableList<MenuItem>();
			IErrorDialogViewModel dialog = null;
			StyledButtonMenuItem okButton = new StyledButtonMenuItem(CoreApp)
			{
				TestAutomationId = (string)UITestAutomation.ErrorDialogView.ErrorDialogBoxAcceptButtonAutomationId,
				Title = this.App.GetResString(Module.Ticketing.Text.LABEL_OK)
			};
			menuItemList.Add(okButton);
			// Each of the three handled ConnectivityError values maps to an error dialog with
			// fixed test text and its own UI test id.
			switch (await this.App.Resolve<IConnectivityChecker>().CheckConnectionAsync())
			{
				case ConnectivityError.NoNetwork:
					dialog = this.App.Resolve<IErrorDialogViewModel>();
					dialog.Setup("Test", "Connection error", UITestAutomation.NO_INTERNET_CONNECTION_ERROR, menuItemList);
					break;
				case ConnectivityError.RateLimit:
					dialog = this.App.Resolve<IErrorDialogViewModel>();
					dialog.Setup("Test", "Connection bad", UITestAutomation.BAD_INTERNET_CONNECTION_ERROR, menuItemList);
					break;
				case ConnectivityError.None:
					dialog = this.App.Resolve<IErrorDialogViewModel>();
					dialog.Setup("Test", "Connection good", UITestAutomation.INTERNET_CONNECTION_EXISTING, menuItemList);
					break;
			}
			okButton.ButtonCommand = new AsyncCommand(okButton, async () =>
			{
				await this.App.Presenter.DismissDialogAsync(dialog);
			});
			await this.App.Presenter.PresentDialogAsync(dialog);
		}

		protected virtual void SetupDataSource()
		{
			// Each base item is read once into a local. For help, this puts the same object into
			// both lists; for route map and logout, the icon set here applies to the item that is
			// added.
			StyledNavigationMenuItem helpButton = this.HelpButton;
			StyledNavigationMenuItem aboutButton = this.AboutButton;
			StyledNavigationMenuItem routeMapButton = this.RouteMapButton;
			routeMapButton.TitleImageResource = DordalioImageRessource.ICON_SETTINGS_LINIENNETZPLAN;
			StyledNavigationMenuItem logOutButton = this.LogOutButton;
			logOutButton.TitleImageResource = DordalioImageRessource.ICON_SETTINGS_LOGOUT;
			base.NotLoggedInList.Add(helpButton);
			base.NotLoggedInList.Add(this.AboutButton);
			base.LoggedInList.AddRange(new MenuItem[]
			{
				this.MyProfileButton,
				this.PayMethodsButton,
				routeMapButton,
				this.SettingsButton,
				helpButton,
				aboutButton,
				logOutButton
			});
			// The shown menu starts as the logged-out list of help and about.
			this.CurrentlyDisplayedMenuItems.ReplaceAll(base.NotLoggedInList);
		}

		private void LoginRegistrationOverlayChanged(object sender, PropertyChangedEventArgs e)
		{
			// Any property change on the overlay is raised as a change of LoginRegistrationOverlay
			// itself, so bindings to the overlay re-read it.
			this.OnPropertyChanged("LoginRegistrationOverlay");
		}
	}
}
