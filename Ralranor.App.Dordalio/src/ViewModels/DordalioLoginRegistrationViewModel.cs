/*
 * Sets up a login and registration screen with an overlay model that is given this view model.
 * Whenever the overlay reports any property change, this view model raises a change of
 * LoginRegistrationOverlay, so bindings into the overlay refresh. On dismissal, the handler is
 * detached and the overlay disposed before the base dismissal runs.
 */
using Ralranor.App.Common.Extensions;
using Ralranor.App.Common.ViewModels.Settings;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Dordalio.Models;
using System;
using System.ComponentModel;
using System.Threading.Tasks;

namespace Ralranor.App.Dordalio.ViewModels
{
    public class DordalioLoginRegistrationViewModel : LoginRegistrationViewModel
    {
        public DordalioLoginRegistrationViewModel(IAppContext app, bool isBackButtonActive = true, Func<Task> loginFinished = null) : base(app.Resolve<ICoreApp>())
        {
            Setup(isBackButtonActive, loginFinished);
            Title = app.GetResString(DordalioText.MYWTA_TITLE);
            Header = app.GetResString(DordalioText.WT_APP);

            LoginRegistrationOverlay = new DordalioLoginRegistrationOverlayModel(null, this);
            LoginRegistrationOverlay.PropertyChanged += LoginRegistrationOverlayChanged;
        }

        public DordalioLoginRegistrationOverlayModel LoginRegistrationOverlay { get; }

        public override bool IsUserDismissable => false;

        /// <summary>
        /// When the back button is inactive, no image is returned, so no close icon is shown.
        /// </summary>
        public IImage BackImage => IsBackButtonActive ? LoginRegistrationOverlay.CloseImage : null;

        protected override Task<bool> OnNotifyDismissAsync()
        {
            // The handler is removed before Dispose, so nothing the overlay raises while being
            // disposed is forwarded.
            LoginRegistrationOverlay.PropertyChanged -= LoginRegistrationOverlayChanged;
            LoginRegistrationOverlay.Dispose();
            return base.OnNotifyDismissAsync();
        }

        private void LoginRegistrationOverlayChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(nameof(LoginRegistrationOverlay));
        }
    }
}
