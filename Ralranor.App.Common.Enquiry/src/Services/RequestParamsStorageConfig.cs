/*
 * Selects which SaveableRequestParams flags RequestParamsStorage copies back; defaults to
 * Interchanges, Obstacles, WalkingSpeed and MoT combined.
 */
namespace Ralranor.App.Common.Enquiry.Services
{
    public class RequestParamsStorageConfig
    {
        public SaveableRequestParams SaveableRequestParams { get; set; } =
            SaveableRequestParams.Interchanges | SaveableRequestParams.Obstacles | SaveableRequestParams.WalkingSpeed |
            SaveableRequestParams.MoT;
    }
}
