/*
 * Drives the small overlay dialogs shown for a ticket. The shared base keeps the ticket and a list
 * of tappable entries, and it adds Apple and Google wallet export entries when the dialog is
 * presented and the export helper reports each one enabled. Choosing a wallet entry exports the
 * ticket, closes the dialog and reports a failed export in an info dialog. One subclass adds an
 * invoice entry and the traveller name as its description, sending the invoice itself and handing
 * other entries to the base command. The other subclass places a "do not show again" switch ahead
 * of the wallet entries and mirrors its state into DoNotShowAgain.
 */
using Ralranor.App.Common.Commands;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.Utilities;
using Ralranor.App.Common.Wallet;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.TicketingApp.ProductService;
using Ralranor.Api.Core.Contracts;
using System.Linq;

namespace Ralranor.App.Common.ViewModels
{
    /// <summary>
    /// One tappable entry in the dialog list. Selection handlers recognise entries by reference
    /// against the instances the view model created.
    /// </summary>
    public class TicketInfoDialogModel
    {
        public string Id { get; }

        public string Text { get; set; }

        public string TestAutomationId { get; set; }

        public ButtonColorsModel Colors { get; set; } = ButtonColorsModel.DEFAULT;

        public TicketInfoDialogModel(string id, string text)
        {
            Id = id;
            Text = text;

            // The automation id is derived from the id. For example, "SaveToGooglePay" gives
            // "TicketInfo_SaveToGooglePay".
            TestAutomationId = new UITest.Shared.UITestAutomation.Id("TicketInfo_" + id);
        }
    }

    public class TicketInfoDialogBaseViewModel : ViewModel
    {
        public TicketItemModel _ticketItem;

        protected readonly TicketInfoDialogModel _exportToAppleWalletButton;
        protected readonly TicketInfoDialogModel _exportToGoogleWalletButton;
        protected readonly ITicketExportToWalletHelper _ticketExportToWalletHelper;
        private readonly ITicketItemHelper _ticketItemHelper;

        public TicketInfoDialogBaseViewModel(ICoreApp coreApp, ITicketExportToWalletHelper ticketExportToWalletHelper, ITicketItemHelper ticketItemHelper) : base(coreApp)
        {
            _ticketExportToWalletHelper = ticketExportToWalletHelper;
            _ticketItemHelper = ticketItemHelper;
            _exportToGoogleWalletButton = new TicketInfoDialogModel("SaveToGooglePay", GetResString(Text.SHOW_TICKET_IN_GOOGLE_PAY));
            _exportToAppleWalletButton = new TicketInfoDialogModel("SaveToApplePay", GetResString(Text.SHOW_TICKET_IN_APPLE_PAY));

            // Starts empty, and entries are appended by subclass constructors, the TicketItem
            // setter and OnNotifyPresentation.
            Items = new InMemoryDataSource<object>(new Core.Collections.ObservableList<object>());
            CloseDialogCommand = new ActionCommand(() =>
            {
                Presenter.DismissDialogAsync(this);
            });
            CloseDialogCommandAutomationId = UITest.Shared.UITestAutomation.TicketInfoExportDialogView.TicketInfoExportDialogCloseAutomationId;
            InvoiceButtonVisiblity = VisibilityState.Collapsed;

            SelectItemCommand = new AsyncCommand(async (s, parameters) =>
            {
                if (parameters.FirstOrDefault() is TicketInfoDialogModel selectedItem)
                {
                    // Only the two wallet entries are handled here. Every other selected object is
                    // ignored by this command.
                    if (selectedItem == _exportToGoogleWalletButton || selectedItem == _exportToAppleWalletButton)
                    {
                        TicketExportToWalletMode mode = selectedItem == _exportToAppleWalletButton ? TicketExportToWalletMode.Apple : TicketExportToWalletMode.Google;
                        bool exportToExternalWalletSuccessfull = await _ticketExportToWalletHelper.ExportToWallet(_ticketItem, mode);
                        // The dialog is dismissed whether or not the export worked, and the error
                        // dialog is opened after that.
                        await Presenter.DismissDialogAsync(this);
                        if (!exportToExternalWalletSuccessfull)
                        {
                            string infoDialogText = GetResString(Text.EXPORT_TICKET_ERROR);
                            UITest.Shared.UITestAutomation.Id automationId = UITest.Shared.UITestAutomation.EXPORT_TICKET_ERROR;

                            IInfoDialogViewModel infoDialogVm = CoreApp.GetService<IInfoDialogViewModel>();
                            infoDialogVm.Setup(infoDialogText, infoDialogText, automationId);
                            await Presenter.PresentDialogAsync(infoDialogVm);
                        }
                    }
                }
            });
        }
        public virtual TicketItemModel TicketItem
        {
            get
            {
                return _ticketItem;
            }
            // Requires a non-null value with a WalletItem, because invoice visibility is
            // recalculated from it on every assignment.
            set
            {
                _ticketItem = value;
                InvoiceButtonVisiblity = _ticketItemHelper.HasInvoiceButton(_ticketItem.WalletItem) ? VisibilityState.Visible : VisibilityState.Collapsed;
            }
        }

        public ICommand CloseDialogCommand { get; }

        public UITest.Shared.UITestAutomation.Id CloseDialogCommandAutomationId { get; }

        public string Description { get; set; }

        public IDataSource Items { get; }

        public ICommand SelectItemCommand { get; }

        public ITextResource BackgroundHint
        {
            get => Module.Ticketing.Text.TAP_TO_CLOSE_OVERLAY_HINT;
        }

        public VisibilityState InvoiceButtonVisiblity { get; private set; }

        /// <summary>
        /// Wallet entries are appended after anything already in Items, with Apple first and then
        /// Google, and each addition is announced with NotifyDataSourceChanged.
        /// </summary>
        protected override async void OnNotifyPresentation()
        {
            base.OnNotifyPresentation();

            (bool isExportToAppleWalletEnabled, bool isExportToGoogleWalletEnabled) = await _ticketExportToWalletHelper.IsExportToWalletEnabled();

            if (isExportToAppleWalletEnabled)
            {
                if (Items is InMemoryDataSource<object> datasourceApple)
                {
                    datasourceApple.Add(_exportToAppleWalletButton);
                    datasourceApple.NotifyDataSourceChanged();
                }
            }

            if (isExportToGoogleWalletEnabled)
            {
                if (Items is InMemoryDataSource<object> datasourceGoogle)
                {
                    datasourceGoogle.Add(_exportToGoogleWalletButton);
                    datasourceGoogle.NotifyDataSourceChanged();
                }
            }
        }
    }

    public class TicketInfoDialogViewModel : TicketInfoDialogBaseViewModel, ITicketInfoDialogViewModel
    {
        public const string InvoiceId = "Invoice";

        private TicketInfoDialogModel _invoiceButton;

        public TicketInfoDialogViewModel(ICoreApp coreApp, ITicketExportToWalletHelper ticketExportToWalletHelper, ITicketItemHelper ticketItemHelper, IGlobalCommands globalCommands) : base(coreApp, ticketExportToWalletHelper, ticketItemHelper)
        {
            _invoiceButton = new TicketInfoDialogModel(InvoiceId, GetResString(Text.GET_INVOICE));
            // This command hides the base one with new. The invoice entry is handled here, and
            // every other selection is passed to the base command so that wallet export still
            // works.
            SelectItemCommand = new AsyncCommand(async (s, parameters) =>
            {
                TicketInfoDialogModel selectedItem = parameters.FirstOrDefault() as TicketInfoDialogModel;
                if (selectedItem == _invoiceButton)
                {
                    // Sends the invoice using the order number and currency code of the current
                    // ticket's wallet item.
                    await globalCommands.SendInvoice(this, _ticketItem.WalletItem.OrderNumber, _ticketItem.WalletItem.LayoutData.CurrencyCode);
                }
                else
                {
                    await base.SelectItemCommand.Execute(parameters);
                }
            });
        }

        public override TicketItemModel TicketItem
        {
            get => base.TicketItem;
            // The base setter runs first so that InvoiceButtonVisiblity is up to date before the
            // invoice entry is added. Each assignment with a visible invoice appends the entry
            // again.
            set
            {
                base.TicketItem = value;
                Description = value.WalletItem.LayoutData.TravellerName;
                if (Items is InMemoryDataSource<object> datasource && InvoiceButtonVisiblity == VisibilityState.Visible)
                {
                    datasource.Add(_invoiceButton);
                }
            }
        }

        public new ICommand SelectItemCommand { get; }
    }

    public class TicketInfoExportDialogViewModel : TicketInfoDialogBaseViewModel, ITicketInfoExportDialogViewModel
    {
        /// <summary>
        /// The switch is created and added in the constructor, so it comes before any wallet
        /// entries that are added on presentation.
        /// </summary>
        private readonly SwitchItem DoNotShowAgainSwitch;

        public bool DoNotShowAgain { get; set; }

        public TicketInfoExportDialogViewModel(ICoreApp coreApp, ITicketExportToWalletHelper ticketExportToWalletHelper, ITicketItemHelper ticketItemHelper) : base(coreApp, ticketExportToWalletHelper, ticketItemHelper)
        {
            // create menu structure for view
            DoNotShowAgainSwitch = new StyledSwitchMenuItem()
            {
                TestAutomationId = UITest.Shared.UITestAutomation.TicketInfoExportDialogView.TicketInfoExportDialogSwitchAutomationId,
                Title = GetResString(Text.DO_NOT_SHOW_NOTIFICATION_AGAIN),
                TitleSize = CoreApp.GetService<IPlatformService>().GetPlatform() == Platform.Ios ? 18 : 16,
                SubtitleVisibility = VisibilityState.Collapsed,
                IsEnabled = true,
                IsVisible = VisibilityState.Visible,
            };

            DoNotShowAgainSwitch.StateChangedCommand = new ActionCommand(DoNotShowAgainSwitch, () =>
            {
                // Copies the switch state on each change, so DoNotShowAgain always matches the
                // switch's last reported state.
                DoNotShowAgain = DoNotShowAgainSwitch.State;
            });

            if (Items is InMemoryDataSource<object> datasource)
            {
                datasource.Add(DoNotShowAgainSwitch);
            }
        }
    }
}
