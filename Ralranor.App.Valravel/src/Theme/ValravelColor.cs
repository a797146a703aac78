using Ralranor.App.Dordalio.Theme;

namespace Ralranor.App.Valravel.Theme
{
    /// <summary>
    /// Adds nothing to DordalioColor; the name is passed straight to the base.
    /// </summary>
    public class ValravelColor : DordalioColor
    {
        public ValravelColor(string name)
            : base(name)
        {
        }
    }
}
