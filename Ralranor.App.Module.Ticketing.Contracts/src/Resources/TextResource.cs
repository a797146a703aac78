/*
 * One text entry made of Id, Content and Info strings; none of them is validated.
 */
namespace Ralranor.App.Module.Ticketing.Contracts.Resources
{
    public class TextResource
    {
        public string Id { get; set; }
        public string Content { get; set; }
        public string Info { get; set; }
    }
}
