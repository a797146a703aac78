/*
 * Contract for view models that expose an elevation amount as a float and the two colours that go
 * with it.
 */
namespace Ralranor.App.Common.ViewModels
{
    using Ralranor.App.Core.Contracts.UserInterface.Style;

    public interface IElevatedViewModel
    {
        IColor ElevationColor { get; }

        IColor ElevationBackgroundColor { get; }

        float Elevation { get; }
    }
}
