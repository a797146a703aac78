/*
 * Holds per-environment server base addresses and builds API and static-content URLs from them.
 * TargetSystem picks which of the four base addresses is used. Each build method then chooses
 * between the regular and the non-WS base by whether the relative path is listed in
 * ServerPathsNonWS. API URLs put VersionId and, unless the language-free variant is used,
 * LanguageId before the path, then append any extra segments.
 */
using System;
using System.Text;
using Ralranor.App.Module.VasWebApi.Contracts;
using System.Collections.Generic;
using Ralranor.App.Module.VasWebApi.WebApi;

namespace Ralranor.App.Module.VasWebApi
{
    public class VasWebApiEnvironment
    {
        public string ServerPathDevLocalMachine { get; set; }
        public string ServerPathDev { get; set; }
        public string ServerPathProd { get; set; }
        public string ServerPathTest { get; set; }

        public string ServerPathNonWSDevLocalMachine { get; set; }
        public string ServerPathNonWSDev { get; set; }
        public string ServerPathNonWSProd { get; set; }
        public string ServerPathNonWSTest { get; set; }

        public string LanguageId { get; set; }
        public TargetSystem TargetSystem { get; set; }
        public string VersionId { get; set; }
        public bool IsDebug { get; set; }

        public bool UseNonWSForStaticContent { get; set; }
        public string CustomRetryLoginPath { get; set; }

        public Action SessionLoader { get; set; }

        /// <summary>
        /// Relative paths listed here are sent to the non-WS base. Matching is exact and
        /// case-sensitive against the path argument, before any extensions are appended.
        /// </summary>
        public List<string> ServerPathsNonWS { get; } = new List<string>();

        public string ServerPath
        {
            get
            {
                switch (TargetSystem)
                {
                    case TargetSystem.Dev:
                        return ServerPathDev;
                    case TargetSystem.Test:
                        return ServerPathTest;
                    case TargetSystem.DevLocalMachine:
                        return ServerPathDevLocalMachine;
                    default:
                        // Any TargetSystem value other than the three above falls back to the
                        // production address.
                        return ServerPathProd;
                }
            }
        }

        public string ServerPathNonWS
        {
            get
            {
                switch (TargetSystem)
                {
                    case TargetSystem.Dev:
                        // Only a null non-WS address falls back to the regular address of the same
                        // system.
                        return ServerPathNonWSDev ?? ServerPathDev;
                    case TargetSystem.Test:
                        return ServerPathNonWSTest ?? ServerPathTest;
                    case TargetSystem.DevLocalMachine:
                        return ServerPathNonWSDevLocalMachine ?? ServerPathDevLocalMachine;
                    default:
                        return ServerPathNonWSProd ?? ServerPathProd;
                }
            }
        }

        public string BuildStaticUrl(string path, string staticUrlPath = null)
        {
            // A given staticUrlPath replaces the whole prefix, so it must bring its own trailing
            // separator. Otherwise the base plus "/static/" is used, e.g.
            // "Connectivity/check.json" becomes base + "/static/Connectivity/check.json".
            path = (staticUrlPath ?? (UseNonWSForStaticContent ? ServerPathNonWS + "/static/" : ServerPathForPath(path) + "/static/")) + path;
            return path;
        }

        public string BuildApiUrl(string path, params string[] pathExtensions)
        {
            // Example: VersionId "v2", LanguageId "en", path "Shop/Orders" and extension "7" give
            // base + "/api/v2/en/Shop/Orders/7".
            var pathBuilder = new StringBuilder(ServerPathForPath(path) + "/api/" + VersionId + "/" + LanguageId + "/" + path);

            AppendPathExtensions(pathBuilder, pathExtensions);

            return pathBuilder.ToString();
        }

        public string BuildApiWithoutLanguageUrl(string path, params string[] pathExtensions)
        {
            var pathBuilder = new StringBuilder(ServerPathForPath(path) + "/api/" + VersionId + "/" + path);

            AppendPathExtensions(pathBuilder, pathExtensions);

            return pathBuilder.ToString();
        }

        private string ServerPathForPath(string path)
        {
            if (ServerPathsNonWS.Contains(path))
                return ServerPathNonWS;

            return ServerPath;
        }

        private void AppendPathExtensions(StringBuilder path, params string[] pathExtensions)
        {
            // A null extension array adds nothing. Each element gets a leading slash and is
            // appended without any encoding.
            if (pathExtensions != null)
                foreach (var pathExtension in pathExtensions)
                {
                    path.Append("/" + pathExtension);
                }
        }
    }
}
