/*
 * Asks the service API to delete a customer by email, posting a body that holds only the address
 * and authenticating the call with the API key the caller passes in.
 */
using System;
using System.Net.Http;
using System.Numerics;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Models;
using Ralranor.App.Module.VasWebApi.Models.Account;
using Ralranor.App.Module.VasWebApi.Models.Cibo;
using Ralranor.App.Module.VasWebApi.Models.Legal;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using Ralranor.App.Module.VasWebApi.WebApi;

namespace Ralranor.App.Module.VasWebApi
{
    public partial class VasWebApi : IVasWebApi
    {
        private partial class ServiceImpl : IServiceApi
        {
            public async Task<WebApiResponse<NoContent, VasWebApiError>> DeleteCustomer(string customerEmail, string apiKey, CancellationToken ct = new CancellationToken())
            {
                var requestObject = new DeleteCustomerModel
                {
                    Email = customerEmail
                };

                // The URL has no language segment, e.g. base + "/api/" + VersionId +
                // "/Service/DeleteCustomer", where ServerPathsNonWS decides the base. No query
                // parameters are sent, and NoContent is given as the success type.
                return await Instance.WebApiAccess.PostWithRalranorApiKey<NoContent, VasWebApiError>(Instance.Environment.BuildApiWithoutLanguageUrl(VasWebApiPaths.Service.DeleteCustomer), getParameters: null, apiKey: apiKey, contentObject: requestObject, ct: ct);
            }
        }
    }
}
