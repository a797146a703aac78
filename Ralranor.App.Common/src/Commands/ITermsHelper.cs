/*
 * Asynchronous operations that open about, terms, data protection, marketing-by-mail and tracking
 * information content.
 */
using System.Threading.Tasks;
using Ralranor.App.Core.Architecture;

namespace Ralranor.App.Common.Commands
{
    public interface ITermsHelper
    {
        Task OpenAboutCommand();
        Task OpenTermsCommand();
        Task OpenDataProtectionCommand();
        Task OpenMarketingByMailCommand();
        Task OpenTrackingInfoCommand();
    }
}
