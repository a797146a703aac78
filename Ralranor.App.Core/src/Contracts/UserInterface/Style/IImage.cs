/*
 * Contract for a named image whose tintable flag can be read and set.
 */
namespace Ralranor.App.Core.Contracts.UserInterface.Style
{
    public interface IImage
    {
        string Name { get; }
        bool IsTintable { get; set; }
    }
}
