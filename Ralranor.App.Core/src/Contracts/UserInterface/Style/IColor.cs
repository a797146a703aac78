/*
 * Contract for a color that is known only by its name.
 */
namespace Ralranor.App.Core.Contracts.UserInterface.Style
{
    public interface IColor
    {
        string Name { get; }
    }
}
