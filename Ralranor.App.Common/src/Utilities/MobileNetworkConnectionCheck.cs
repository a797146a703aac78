/*
 * Runs a caller-supplied async operation only when the connectivity checker reports no error.
 * Otherwise it resolves a new info dialog view model from the app container, fills it with
 * localized warning and no-connection texts and a UI test automation id, presents it, and returns
 * the default value of the result type.
 */
using System;
using System.Threading.Tasks;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Core.Extensions;
using Ralranor.App.UITest.Shared;
using Ralranor.App.Common.ViewModels;

namespace Ralranor.App.Common.Utilities
{
    public class MobileNetworkConnectionCheck : IMobileNetworkConnectionCheck
    {
        private readonly ICoreApp _coreApp;
        private readonly IConnectivityChecker _connectivityChecker;
        private readonly IResourcesCacheService _resourcesCacheService;
        private readonly IPresenter _presenter;

        public MobileNetworkConnectionCheck(ICoreApp coreApp, IConnectivityChecker connectivityChecker, IResourcesCacheService resourcesCacheService, IPresenter presenter)
        {
            _coreApp = coreApp;
            _connectivityChecker = connectivityChecker;
            _resourcesCacheService = resourcesCacheService;
            _presenter = presenter;
        }

        /// <summary>
        /// The delegate is invoked only when the check returns ConnectivityError.None; every other
        /// error value takes the dialog path and the delegate never runs.
        /// </summary>
        public async Task<T> CheckConnection<T>(Func<Task<T>> connectionAvailableTask)
        {
            if (await _connectivityChecker.CheckConnectionAsync() == ConnectivityError.None)
                return await connectionAvailableTask();

            var infoDialog = _coreApp.GetService<IInfoDialogViewModel>();
            infoDialog.Setup(_resourcesCacheService.GetResString(Text.WARNING),
                _resourcesCacheService.GetResString(Text.NO_INTERNET_CONNECTION_ERROR),
                UITestAutomation.NO_INTERNET_CONNECTION_ERROR);

            await _presenter.PresentDialogAsync(infoDialog);
            // Reached after the dialog presentation is awaited; for a reference type T this is
            // null and for bool it is false, so callers cannot tell it apart from a real default
            // result of the delegate.
            return default;
        }
    }
}
