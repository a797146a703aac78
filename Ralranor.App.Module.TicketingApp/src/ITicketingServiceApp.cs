using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.Contracts.Status;
using System;
using System.Threading.Tasks;

namespace Ralranor.App.Module.TicketingApp
{
    /// <summary>
    /// Values are explicit, so DEFAULT stays 0 and CIBO stays 1 if members are reordered or added.
    /// </summary>
    public enum WalletItemType
    {
        DEFAULT = 0,
        CIBO = 1
    }

    public interface ITicketingServiceApp : ITicketingService
    {
        /// <summary>
        /// Triggered when Session property is updated (i.e when log in state is changed)
        /// </summary>
        Action SessionStateChanged { get; set; }

        /// <summary>
        /// Method for start parsing url schema
        /// </summary>
        /// <param name="url">Url with parameters as we get in Subscribe_Url</param>
        void UrlSchemeHit(string url);

        /// <summary>
        /// Hides the base Session with the new modifier, so callers see the app-level ISession only
        /// through this interface type.
        /// </summary>
        new ISession Session { get; }

        /// <summary>
        /// Also hides the base RefreshCache; which method runs depends on the static type the
        /// caller holds.
        /// </summary>
        new Task<IResult<LibraryDataType, RefreshCacheError>> RefreshCache(LibraryDataType data);
    }
}
