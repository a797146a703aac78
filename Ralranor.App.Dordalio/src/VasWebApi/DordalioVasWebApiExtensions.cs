/*
 * Adds a call to the VAS web API that posts a Section to the GetBRALAZAOnDemandBusUrl
 * travel-enquiry endpoint and returns either the typed string response or a VasWebApiError.
 */
using System.Collections.Specialized;
using System.Threading;
using System.Threading.Tasks;
using Ralranor.App.Module.VasWebApi;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.WebApi;
using Ralranor.TravelEnquiry.Models;
using Ralranor.TravelEnquiry.Response;

namespace Ralranor.App.Dordalio.VasWebApi
{
    public static class DordalioVasWebApiExtensions
    {
        const string GetBRALAZAOnDemandBusUrlPath = "TravelEnquiry/GetBRALAZAOnDemandBusUrl";

        /// <summary>
        /// The api must be the concrete Module.VasWebApi.VasWebApi, because the explicit cast
        /// throws InvalidCastException for any other IVasWebApi. The environment builds the URL
        /// from the path constant.
        /// </summary>
        public static async Task<WebApiResponse<EnquiryResponse<string>, VasWebApiError>> GetBRALAZAOnDemandBusUrl(
            this IVasWebApi api,
            Section section,
            CancellationToken ct = default
        ) =>
            await ((Module.VasWebApi.VasWebApi) api).WebApiAccess.Post<EnquiryResponse<string>, VasWebApiError>(
                api.Environment.BuildApiWithoutLanguageUrl(GetBRALAZAOnDemandBusUrlPath),
                section,
                (NameValueCollection) null,
                ct
            );
    }
}
