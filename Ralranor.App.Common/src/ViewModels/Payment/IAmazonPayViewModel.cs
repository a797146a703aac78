namespace Ralranor.App.Common.ViewModels.Payment
{
    /// <summary>
    /// Registers Amazon Pay as a pay method.
    /// </summary>
    public interface IAmazonPayViewModel : IBaseRegisterPaymethodViewModel
    {
    }
}
