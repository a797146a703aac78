/*
 * Contract that maps presentations and special pages to tracking page paths, with a prefix and
 * base path.
 */
using Ralranor.App.Core.Architecture;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Ralranor.App.Core.Contracts
{
    public interface IUserTrackerPageAssociation
    {
        string Prefix { get; }
        string BasePath { get; }
        /// <summary>
        /// SpecialPageTrackType aliases share their member's value, so every alias of a member gets
        /// the same path.
        /// </summary>
        string GetSpecialPagePath(SpecialPageTrackType type);
        Task<string> ConvertPagePath(IEnumerable<IPresentation> presentationPath);
    }
}
