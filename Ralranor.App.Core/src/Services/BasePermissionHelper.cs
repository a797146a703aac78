/*
 * Keeps permission grant results per permission in an in-memory cache. The first result cached for
 * a permission is also written to the key-value database, keyed by the permission's name; later
 * results only update the cache. Reads come from the cache alone and give a not-yet-requested
 * result when nothing is cached. A subclass must set Database before the first CacheGrantRequest
 * call.
 */
using Microsoft.Extensions.Caching.Memory;
using Newtonsoft.Json;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Logging;

namespace Ralranor.App.Core.Services
{
    public abstract class BasePermissionHelper
    {
        protected IKeyValueDatabase Database;

        protected readonly MemoryCache CachedGrantRequests =  new MemoryCache(new MemoryCacheOptions());

        protected void CacheGrantRequest(Permission permission, bool result, IAppLog log)
        {
            // A cache miss means this is the first result for the permission in this instance, the
            // only time it is persisted.
            if (!CachedGrantRequests.TryGetValue(permission, out bool cachedResult))
            {
                CachedGrantRequests.Set(permission, result);

                var dbEntry = new PermissionDbEntry
                {
                    Id = permission.ToString(),
                    Status = result
                };

                // Logs only when SetValue reports success; the cache holds the result either way.
                if (Database.SetValue(permission.ToString(), dbEntry))
                {
                    log.Info($"Permission: {permission} (value: {result}) saved to DB");
                }
            }
            else
            {
                CachedGrantRequests.Set(permission, result);
            }
        }

        protected GrantPermissionResult GetCachedGrantRequest(Permission permission)
        {
            if (CachedGrantRequests.TryGetValue(permission, out bool result))
            {
                return new GrantPermissionResult(permission, result);
            }

            return GrantPermissionResult.NotYetRequestedResult(permission);
        }

        /// <summary>
        /// Only Gps, Camera and AdressbookPermission map to a tracking type; any other permission
        /// yields null.
        /// </summary>
        protected SpecialPageTrackType? ConvertPermissionType(Permission type)
        {
            switch (type)
            {
                case Permission.Gps:
                    return SpecialPageTrackType.Gps;
                case Permission.Camera:
                    return SpecialPageTrackType.Camera;
                case Permission.AdressbookPermission:
                    return SpecialPageTrackType.Contacts;
                default:
                    return null;
            }
        }

        public class PermissionDbEntry : IKeyValueDatabaseEntry
        {
            public bool Status { get; set; }
            public string Id { get; set; }
        }
    }
}
