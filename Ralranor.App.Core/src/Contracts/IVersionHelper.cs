/*
 * Contract for an async check that the app version is supported.
 */
using System.Threading.Tasks;

namespace Ralranor.App.Core.Contracts
{
    public interface IVersionHelper
    {
        Task CheckSupportedVersion();
    }
}
