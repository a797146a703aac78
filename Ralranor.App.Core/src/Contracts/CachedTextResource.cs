/*
 * Plain data record for one cached text: an Id, its Content and Info.
 */
namespace Ralranor.App.Core.Contracts
{
    public class CachedTextResource
    {
        public string Id { get; set; }

        public string Content { get; set; }

        public string Info { get; set; }
    }
}
