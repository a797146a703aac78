namespace Ralranor.App.Common.ViewModels.Payment
{
    /// <summary>
    /// Registers a prepaid wallet as a pay method.
    /// </summary>
    public interface IPrepaidViewModel : IBaseRegisterPaymethodViewModel
    {
    }
}
