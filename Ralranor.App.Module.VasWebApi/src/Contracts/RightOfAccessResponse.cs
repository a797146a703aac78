/*
 * Response model that carries only a URL string.
 */
namespace Ralranor.App.Module.VasWebApi.Contracts
{
    public class RightOfAccessResponse
    {
        public string Url { get; set; }
    }
}
