/*
 * Holds the start and redirect addresses and the back-button state for a web view dialog. Setup
 * must run before use, since it sets both URIs and creates the back command that dismisses the
 * dialog.
 */
using System;
using Ralranor.App.Norravia.ViewModels;
using Ralranor.App.Common.Theme;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;

namespace Ralranor.App.Norravia.ViewModels
{
    public class NorraviaWebViewWithRedirectModel : ViewModel, INorraviaWebViewWithRedirectModel
    {
        public Uri StartUri { get; private set; }

        public Uri RedirectUri { get; private set; }

        public ICommand BackCommand { get; private set; }

        public bool BackImageHidden { get; set; }

        /// <summary>
        /// Settable from outside; nothing in this class writes or reads it.
        /// </summary>
        public Uri RedirectResult { get; set; }

        public IImage BackImage { get; set; } = CommonImageRessource.ICON_NAV_BACK;

        public NorraviaWebViewWithRedirectModel(ICoreApp coreApp)
            : base(coreApp)
        {
        }

        public void Setup(Uri startUri, Uri redirectUri)
        {
            StartUri = startUri;
            RedirectUri = redirectUri;

            // BackCommand stays null until Setup runs, and each call to Setup creates a new
            // command.
            BackCommand = new AsyncCommand(async () => 
                {
                    await Presenter.DismissDialogAsync(this);
                });
        }
    }
}
