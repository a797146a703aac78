/*
 * Pairs an optional HTTP status code, null when none is set, with reference-typed content that may
 * itself be null.
 */
using System.Net;

namespace Ralranor.App.Common.Models
{
    public class StatusCodeWithContentModel<T> where T : class
    {
        public HttpStatusCode? HttpStatusCode { get; set; }
        public T Content { get; set; }
    }
}
