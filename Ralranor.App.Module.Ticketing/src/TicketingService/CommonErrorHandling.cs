/*
 * Builds a failed TicketingServiceResult from a CommonError, for whatever content and
 * specific-error types the caller chooses. HandleCommonErrorWithContent keeps the tuple's content
 * and fills the specific error with RetrievalError.Undefined, while HandleCommonError supplies
 * only the common error. Both pass each listed CommonError through unchanged and collapse every
 * other value to CommonError.Undefined, so the two switches must be kept in step.
 */
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.TicketingService.Common;
namespace Ralranor.App.Module.Ticketing.TicketingService
{
    public static class CommonErrorHandling<TContent, TSpecific>
    {
        /// <summary>
        /// Item1 is the content carried into the result and Item2 selects the error. The specific
        /// error goes through (TSpecific)(object), which boxes RetrievalError.Undefined and unboxes
        /// it as TSpecific. This works when TSpecific is RetrievalError or object, and throws
        /// InvalidCastException for types such as string.
        /// </summary>
        public static IResult<TContent, TSpecific> HandleCommonErrorWithContent((TContent, CommonError) result)
        {
            switch (result.Item2)
            {
                case CommonError.NoServerError:
                    return TicketingServiceResult<TContent, TSpecific>.CreateErrorWithContent(result.Item1, CommonError.NoServerError, (TSpecific)(object)RetrievalError.Undefined, null);
                case CommonError.NoConnectivityError:
                    return TicketingServiceResult<TContent, TSpecific>.CreateErrorWithContent(result.Item1, CommonError.NoConnectivityError, (TSpecific) (object) RetrievalError.Undefined, null);
                case CommonError.NoConnectivityToApiError:
                    return TicketingServiceResult<TContent, TSpecific>.CreateErrorWithContent(result.Item1, CommonError.NoConnectivityToApiError, (TSpecific) (object) RetrievalError.Undefined, null);
                case CommonError.ServerError:
                    return TicketingServiceResult<TContent, TSpecific>.CreateErrorWithContent(result.Item1, CommonError.ServerError, (TSpecific) (object) RetrievalError.Undefined, null);
                case CommonError.SystemHalt:
                    return TicketingServiceResult<TContent, TSpecific>.CreateErrorWithContent(result.Item1, CommonError.SystemHalt, (TSpecific) (object) RetrievalError.Undefined, null);
                case CommonError.AuthenticationError:
                    return TicketingServiceResult<TContent, TSpecific>.CreateErrorWithContent(result.Item1, CommonError.AuthenticationError, (TSpecific) (object) RetrievalError.Undefined, null);
                case CommonError.NoAccountAvailableError:
                    return TicketingServiceResult<TContent, TSpecific>.CreateErrorWithContent(result.Item1, CommonError.NoAccountAvailableError, (TSpecific) (object) RetrievalError.Undefined, null);
                // Any value not listed above, CommonError.Undefined included, ends up here and is
                // reported as Undefined.
                default:
                    return TicketingServiceResult<TContent, TSpecific>.CreateErrorWithContent(result.Item1, CommonError.Undefined, (TSpecific) (object) RetrievalError.Undefined, null);
            }
        }

        /// <summary>
        /// Unlike the content variant, this one passes no content and no RetrievalError, so the
        /// unboxing cast above is not involved.
        /// </summary>
        public static IResult<TContent, TSpecific> HandleCommonError(CommonError commonError)
        {
            switch (commonError)
            {
                case CommonError.NoServerError:
                    return TicketingServiceResult<TContent, TSpecific>.CreateCommonError(CommonError.NoServerError, null, null);
                case CommonError.NoConnectivityError:
                    return TicketingServiceResult<TContent, TSpecific>.CreateCommonError(CommonError.NoConnectivityError, null, null);
                case CommonError.NoConnectivityToApiError:
                    return TicketingServiceResult<TContent, TSpecific>.CreateCommonError(CommonError.NoConnectivityToApiError, null, null);
                case CommonError.ServerError:
                    return TicketingServiceResult<TContent, TSpecific>.CreateCommonError(CommonError.ServerError, null, null);
                case CommonError.SystemHalt:
                    return TicketingServiceResult<TContent, TSpecific>.CreateCommonError(CommonError.SystemHalt, null, null);
                case CommonError.AuthenticationError:
                    return TicketingServiceResult<TContent, TSpecific>.CreateCommonError(CommonError.AuthenticationError, null, null);
                case CommonError.NoAccountAvailableError:
                    return TicketingServiceResult<TContent, TSpecific>.CreateCommonError(CommonError.NoAccountAvailableError, null, null);
                // Unlisted values, CommonError.Undefined included, map to Undefined, the same as
                // in the content variant.
                default:
                    return TicketingServiceResult<TContent, TSpecific>.CreateCommonError(CommonError.Undefined, null, null);
            }
        }
    }
}
