/*
 * A titled action with a code. Its parameterless constructor is public, so it can also be built
 * with an object initializer; DoCopy takes the title before the code.
 */
namespace Ralranor.App.PeldaVia.Models
{
    public class CiboNotificationAction
    {
        public int Code { get; set; }

        public string Title { get; set; }

        public CiboNotificationAction() { }

        public static CiboNotificationAction DoCopy(string title, int code)
        {
            return new CiboNotificationAction()
            {
                Title = title,
                Code = code
            };
        }
    }
}
