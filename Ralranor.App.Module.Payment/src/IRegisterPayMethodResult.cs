using Ralranor.App.Module.VasWebApi.Models.Shop;

namespace Ralranor.App.Module.Payment
{
    /// <summary>
    /// Outcome of registering a pay method. Error is for logic, and ErrorMessage describes the
    /// failure.
    /// </summary>
    public interface IRegisterPayMethodResult
    {
        string ErrorMessage { get; }

        bool Success { get; }

        /// <summary>
        /// Error code. Can not be used for display purposes.
        /// </summary>
        RegisterPayMethodError Error { get; }

        /// <summary>
        /// Error code if payment provider error occurred. Should not be used for display purposes.
        /// </summary>
        int? ErrorCode { get; }

        /// <summary>
        /// If Success is true, this property will give access to the new pay method.
        /// </summary>
        VasWebApiPayMethod PayMethod { get; }
    }
}
