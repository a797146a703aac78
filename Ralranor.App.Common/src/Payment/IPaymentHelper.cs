/*
 * Contract for handling pay methods: display text per type, view models for listing and
 * registering, creation, deletion and a favourite method with a change event. Reading the
 * favourite and the list comes in Offline and plain variants. GetPayMethodModelsAsync returns the
 * models in a tuple together with whether the API request succeeded.
 */
using System;
using System.Threading.Tasks;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Common.ViewModels.Settings;
using Ralranor.App.Module.Ticketing.Contracts.Payment;
using Ralranor.App.Module.VasWebApi.Models.Shop;

namespace Ralranor.App.Common.Payment
{
    public interface IPaymentHelper
    {
        string ConvertPayMethodTypeToText(PayMethodType type);

        IPayMethodsViewModel CreatePayMethodsViewModel(PayMethodsViewModelInitType initType = PayMethodsViewModelInitType.Default);

        IRegisterPayMethodViewModel CreateRegisterPayMethodViewModel(IPayMethodsViewModel paymethodsVm);

        /// <summary>
        /// The default here is DismissAfterSelectPayMethodSync, not the Default used by
        /// CreatePayMethodsViewModel.
        /// </summary>
        Task<PayMethodModel> CreateNewPayMethod(PayMethodsViewModelInitType initType = PayMethodsViewModelInitType.DismissAfterSelectPayMethodSync);

        Task<bool> DeleteAllPayMethodsAsync();

        Task<bool> DeleteCurrentPreferredPayMethodAsync();

        Task<bool> DeletePayMethodAsync(PayMethodModel payMethodToDelete);

        event EventHandler FavoritePayMethodChanged;

        PayMethodModel GetFavoritePayMethodOffline();

        Task<PayMethodModel> GetFavoritePayMethodAsync();

        Task<PayMethodModel> GetFavoritePayMethodOfflineAsync();

        bool LoadingPayMethodsInProgress { get; }

        /// <summary>
        /// Both overloads return a success flag together with the resulting favourite; this one
        /// takes the web API type.
        /// </summary>
        Task<(bool success, PayMethodModel favPaymethod)> SetFavoritePayMethodAsync(VasWebApiPayMethod webApiPayMethod = null);

        Task<(bool success, PayMethodModel favPaymethod)> SetFavoritePayMethodAsync(IPayMethod payMethod = null);

        Task<System.Collections.Generic.IEnumerable<PayMethodModel>> GetPayMethodModelsOfflineAsync();

        Task<(System.Collections.Generic.IEnumerable<PayMethodModel> payMethodModels, bool apiRequestSuccess)> GetPayMethodModelsAsync();
    }
}
