/*
 * Generic outcome that is either a success with content or a failure holding a CiboError or a
 * RalranorCiboError, optionally with an exception. The private constructor forces use of the three
 * factories.
 */
using System;

namespace Ralranor.App.PeldaVia.Models
{
    public class RalranorCiboServiceResult<TContent>
    {
        private RalranorCiboServiceResult(
            bool success, TContent content, CiboError ciboError, RalranorCiboError ralranorCiboError, 
            Exception exception)
        {
            Success = success;
            Content = content;
            CiboError = ciboError;
            RalranorError = ralranorCiboError;
            Exception = exception;
        }

        public bool Success { get; }

        public TContent Content { get; }

        public CiboError CiboError { get; }

        /// <summary>
        /// Null when no error occured.
        /// </summary>
        public RalranorCiboError RalranorError { get; }

        public Exception Exception { get; }

        public static RalranorCiboServiceResult<TContent> CreateSuccess(TContent content)
        {
            // The only factory that sets Success to true; all error fields stay null.
            return new RalranorCiboServiceResult<TContent>(true, content, null, null, null);
        }

        public static RalranorCiboServiceResult<TContent> CreateCiboError(CiboError ciboError, Exception firstException = null)
        {
            // Content is default(TContent), which is null for reference types and 0 for numbers,
            // so check Success before reading it.
            return new RalranorCiboServiceResult<TContent>(false, default(TContent), ciboError, null, firstException);
        }

        public static RalranorCiboServiceResult<TContent> CreateRalranorError(
            RalranorCiboError ralranorError = null, Exception firstException = null)
        {
            // ralranorError defaults to null, so this can return a failure with no error object at
            // all, though Success is still false.
            return new RalranorCiboServiceResult<TContent>(false, default(TContent), null, ralranorError, firstException);
        }
    }

}
