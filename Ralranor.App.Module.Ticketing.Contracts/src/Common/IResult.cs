/*
 * Generic outcome of a ticketing call: a success flag with the content, or a common error,
 * message, specific error and exception.
 */
using System;

namespace Ralranor.App.Module.Ticketing.Contracts.Common
{
    public interface IResult<TContent, TError>
    {
        bool Success { get; }

        TContent Content { get; }

        CommonError CommonError { get; }

        string MessageError { get; }

        TError SpecificError { get; }

        Exception Exception { get; }
    }
}
