/*
 * Builds a connection detail screen whose section list shows a select-ticket button above the
 * connection's sections and, when there are any sections, again below them. Setup fills the list
 * and subscribes to the connection model, so the loading indicator and the button's visibility
 * follow the model's changes. Dismissal removes that subscription.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.App.Common.Enquiry.Configs;
using Ralranor.App.Common.Enquiry.Contracts;
using Ralranor.App.Common.Enquiry.Models;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.Ticketing.Models;
using Ralranor.TravelEnquiry.Models;

namespace Ralranor.App.Common.Enquiry.ViewModels
{
	public class DefaultConnectionDetailViewModel : BaseConnectionDetailViewModel, IDefaultConnectionDetailViewModel
	{
		public DefaultConnectionDetailViewModel(
			ICoreApp coreApp,
			ITravelEnquiryHelper travelEnquiryHelper,
			ConnectionsConfig connectionsConfig = null
		)
			: base(coreApp, travelEnquiryHelper, connectionsConfig)
		{
		}

		public override void Setup(
			ConnectionModel connectionModel,
			TravelPoint viaPoint,
			RequestParams reqParams,
			bool shouldUseDefaultDataSource = true)
		{
			base.Setup(connectionModel, viaPoint, reqParams, shouldUseDefaultDataSource);

			// The button must exist before CreateDatasource runs, because that method puts this
			// same instance into the list.
			_selectTicketButton = new StyledButtonMenuItem(this.CoreApp)
			{
				Title = GetResString(Module.Ticketing.Text.SELECT_TICKET),
				ButtonCommand = new AsyncCommand(async (cmd, param) => await this.SelectTicketTask()),
				IsVisible = this.ConnectionModel.ProductsVisibility
			};

			this.LoadProductsLoadingIndicatorVisibility = ConnectionModel.LoadProductsLoadingIndicatorVisibility;
			SectionsObservableList.ReplaceAll(CreateDatasource());
			// This pairs with the removal in OnNotifyDismissAsync. Calling Setup twice would
			// subscribe twice.
			connectionModel.PropertyChanged += ConnectionModelPropertyChanged;
		}

		/// <summary>
		/// Only these two property names are mirrored. Any other change is ignored.
		/// </summary>
		void ConnectionModelPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == nameof(ConnectionModel.LoadProductsLoadingIndicatorVisibility))
			{
				this.LoadProductsLoadingIndicatorVisibility = ConnectionModel.LoadProductsLoadingIndicatorVisibility;
			}
			else if (e.PropertyName == nameof(ConnectionModel.ProductsVisibility))
			{
				_selectTicketButton.IsVisible = ConnectionModel.ProductsVisibility;
			}
		}

		public VisibilityState LoadProductsLoadingIndicatorVisibility
		{
			get { return Get<VisibilityState>(); }
			private set { Set(value); }
		}

		protected override Task<bool> OnNotifyDismissAsync()
		{
			// The handler is detached before the base dismissal, so the model stops pushing
			// changes into this view model.
			this.ConnectionModel.PropertyChanged -= ConnectionModelPropertyChanged;
			return base.OnNotifyDismissAsync();
		}

		private IEnumerable<object> CreateDatasource()
		{
			var sections = new List<object>();

			var connectionSections = this.TravelEnquiryHelper.Converter.ConnectionToSectionModelListWithTransitionTime(
				ConnectionModel.Connection);

			// The same button object may sit in the list twice, so one IsVisible change affects
			// both entries. For example, three sections give five items (button, three sections,
			// button), while no sections give just the one button.
			sections.Add(_selectTicketButton);

			if (connectionSections.Any())
			{
				sections.AddRange(connectionSections);
				sections.Add(_selectTicketButton);
			}

			return sections;
		}

		StyledButtonMenuItem _selectTicketButton;
	}
}
