/*
 * Holds a horizontal list of last searches or favourites, headed by a styled header item whose
 * title depends on the identifier passed in. The public data source wraps the private observable
 * list, so each UpdateList call replaces the shown entries in place rather than swapping the data
 * source.
 */
using System.Collections.Generic;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.BaseClasses;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.Ticketing;

namespace Ralranor.App.Common.Enquiry.Models
{
    public class EnquiryHorizontalItem : MonitoredObject
    {
        private readonly ObservableList<MenuItem> _searches;
        private readonly HeaderItem _headerItem;

        public IDataSource<MenuItem> Searches { get => Get<IDataSource<MenuItem>>(); set => Set(value); }

        public EnquiryHorizontalItem(ICoreApp coreApp, EnquiryHorizontalItemIdentifier identifier)
        {
            _searches = new ObservableList<MenuItem>();
            var platformService = coreApp.GetService<IPlatformService>();
            // The header font is 18 on iOS and 17 on every other platform the service reports.
            _headerItem = new StyledHeaderMenuItem(HeaderItemColorsModel.ENQUIRY)
            {
                IsVisible = VisibilityState.Visible,
                IsBold = true,
                TextSize = platformService.GetPlatform() == Platform.iOS ? 18f : 17f,
                ShowDivider = true
            };
            // Any identifier other than LastSearches gets the favourites title.
            if (identifier == EnquiryHorizontalItemIdentifier.LastSearches)
            {
                _headerItem.Title = coreApp.GetService<IResourcesCacheService>().GetResString(Text.LAST_TRIPS);
            }
            else
            {
                _headerItem.Title = coreApp.GetService<IResourcesCacheService>().GetResString(Text.FAVORITES);
            }

            Searches = new InMemoryDataSource<MenuItem>(_searches);
        }

        public void UpdateList(List<MenuItem> searches)
        {
            // Clearing and then inserting the header at index 0 keeps the header first and present
            // exactly once; the searches follow in the order given, and an empty list leaves only
            // the header.
            _searches.Clear();
            _searches.Insert(0, _headerItem);
            _searches.AddRange(searches);
        }
    }
}
