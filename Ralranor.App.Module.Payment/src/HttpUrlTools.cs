/*
 * Helpers for web API responses and URL query strings: a timeout test on a response, and parsing
 * and building query strings through NameValueCollection. Parsing splits text without
 * URL-decoding, while building escapes every key and value, so a value holding encoded characters
 * does not come back unchanged after a round trip.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Ralranor.App.Module.VasWebApi;
using Ralranor.App.Module.VasWebApi.WebApi;

namespace Ralranor.App.Module.Payment
{
    public static class HttpUrlTools
    {
        public static bool IsTimeoutError<TContent>(this WebApiResponse<TContent, VasWebApiError> webApiResponse)
            where TContent : class
        {
            var exceptionMessage = webApiResponse?.Exception?.Message;

            // A response counts as a timeout on status 408, on an exception whose exact runtime
            // type is TaskCanceledException or OperationCanceledException (other subclasses fail
            // the type equality), or on a message containing "timeout" or "canceled" under
            // case-sensitive ordinal matching, so "Timeout" alone does not match.
            if (webApiResponse.HttpStatus == HttpStatusCode.RequestTimeout ||
                webApiResponse.Exception?.GetType() == typeof(TaskCanceledException) ||
                webApiResponse.Exception?.GetType() == typeof(OperationCanceledException) ||
                (exceptionMessage?.Contains("timeout")  == true ||
                exceptionMessage?.Contains("canceled") == true))
            {
                return true;
            }

            return false;
        }


        public static NameValueCollection ParseQueryString(string query)
        {
            var result = new NameValueCollection();
            query = query.TrimStart('?');
            var pairs = query.Split('&');
            foreach (var pair in pairs)
            {
                string name = null;
                // The first piece of each pair is the name and the second its value; anything
                // after a second '=' is dropped. For example "?a=1&b=2=3&c" gives a=1 and b=2, and
                // c is skipped because it has no value. An empty query yields an empty collection.
                foreach (var element in pair.Split('='))
                {
                    if (name == null)
                    {
                        name = element;
                    }
                    else
                    {
                        result.Add(name, element);
                        break;
                    }
                }
            }


            return result;
        }

        /// <summary>
        /// The counterpart of ParseQueryString: "?name=value&amp;…" with names and values URL-encoded;
        /// an empty collection gives an empty string.
        /// </summary>
        public static string ToQueryString(this NameValueCollection collection)
        {
            // A key with several values yields one pair per value, a key whose GetValues is null
            // yields no pair, and a null value becomes an empty string.
            var pairs = collection.AllKeys.SelectMany(key => collection.GetValues(key) ?? new string[0],
                (key, value) => $"{Uri.EscapeDataString(key)}={Uri.EscapeDataString(value ?? string.Empty)}");
            var query = string.Join("&", pairs);
            return query.Length == 0 ? string.Empty : "?" + query;
        }
    }
}
