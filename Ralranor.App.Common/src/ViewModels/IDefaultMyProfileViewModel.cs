namespace Ralranor.App.Common.ViewModels
{
    /// <summary>
    /// The profile screen that saves the user through the user service.
    /// </summary>
    public interface IDefaultMyProfileViewModel : IMyProfileViewModel
    {
    }
}
