namespace Ralranor.App.Module.Ticketing.TicketingService.Common
{
    using Ralranor.App.Module.Ticketing.Contracts.Common;
    using System;

    /// <summary>
    /// Represents the result of a service.
    /// If it is successful, it will provide the requested content.
    /// An exception will be returned in the event of an error.
    /// A result can also be set to partial success, in which case
    /// both content and exception are set.
    /// </summary>
    public class TicketingServiceResult<TContent, TError> : IResult<TContent, TError>
    {
        /// <summary>
        /// Private, so instances come only from the factories below, which fix which fields go
        /// together.
        /// </summary>
        private TicketingServiceResult(
            bool success,
            TContent content,
            CommonError commonError,
            TError specificError,
            Exception exception,
            string messageError)
        {
            this.Success = success;
            this.Content = content;
            this.CommonError = commonError;
            this.SpecificError = specificError;
            this.Exception = exception;
            this.MessageError = messageError;
        }

        /// <inheritdoc/>
        public bool Success { get; }

        /// <inheritdoc/>
        public TContent Content { get; }

        /// <inheritdoc/>
        public CommonError CommonError { get; }

        /// <inheritdoc/>
        public TError SpecificError { get; }

        /// <inheritdoc/>
        public Exception Exception { get; }

        /// <inheritdoc/>
        public string MessageError { get; }

        /// <summary>
        /// Creates a error result containing a content.
        /// </summary>
        /// <param name="content">The servcie content.</param>
        /// <param name="commonError">Type of common error.</param>
        /// <param name="specificError">Type of specific error.</param>
        /// <param name="messageError">Error message.</param>
        /// <returns>An <see cref="IResult{TContent}"/> instance with content.</returns>
        public static IResult<TContent, TError> CreateErrorWithContent(TContent content, CommonError commonError, TError specificError, string messageError = null)
        {
            // Failure that still carries content: Success is false while Content is set, so
            // callers can't rely on Content being empty whenever Success is false.
            return new TicketingServiceResult<TContent, TError>(success: false, content: content, commonError: commonError, specificError: specificError, exception: null, messageError: messageError);
        }

        /// <summary>
        /// Creates a success result containing a content.
        /// </summary>
        /// <param name="content">The servcie content.</param>
        /// <param name="messageError">Error message as error has occured.</param>
        /// <returns>An <see cref="IResult{TContent}"/> instance with content.</returns>
        public static IResult<TContent, TError> CreateSuccess(TContent content, string messageError = null)
        {
            // Success always has CommonError.NONE and the default specific error. A message may
            // still come with it, e.g. a warning.
            return new TicketingServiceResult<TContent, TError>(success: true, content: content, commonError: CommonError.NONE, specificError: default, exception: null, messageError: messageError);
        }

        /// <summary>
        /// Creates a common error service result instance.
        /// </summary>
        /// <param name="commonError">The type of the commonError.</param>
        /// <param name="firstException"> Optional: first exception that was passed back from the service.</param>
        /// <param name="messageError">Error message as error has occured.</param>
        /// <returns>An <see cref="IResult{TContent}"/> instance with the common error being set.</returns>
        public static IResult<TContent, TError> CreateCommonError(CommonError commonError, Exception firstException = null, string messageError = null)
        {
            // Content and SpecificError are left at their defaults; only the common error,
            // exception and message say why it failed.
            return new TicketingServiceResult<TContent, TError>(success: false, content: default, commonError: commonError, specificError: default, exception: firstException, messageError: messageError);
        }

        /// <summary>
        /// Creates a specific error service result instance.
        /// </summary>
        /// <param name="specificError">The type of the commonError.</param>
        /// <param name="commonError">If <see cref="CommonError"/> also occured.</param>
        /// <param name="firstException"> Optional: first exception that was passed back from the service.</param>
        /// <param name="messageError">Error message as error has occured.</param>
        /// <returns>An <see cref="IResult{TContent}"/> instance with the specific error being set.</returns>
        public static IResult<TContent, TError> CreateSpecificError(TError specificError, CommonError commonError = CommonError.NONE, Exception firstException = null, string messageError = null)
        {
            // CommonError defaults to NONE, so a failed result may show NONE and needs
            // SpecificError read as well.
            return new TicketingServiceResult<TContent, TError>(success: false, content: default, commonError: commonError, specificError: specificError, exception: firstException, messageError: messageError);
        }
    }
}
