using System;
using Ralranor.App.Common.Theme;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.Ticketing;
using Ralranor.Api.Core.Contracts;

namespace Ralranor.App.Common.ViewModels.Pdf
{


    /// <summary>
    /// Base view model for showing a PDF from Bytes. Bytes and ShareButtonVisibility go through Get
    /// and Set, while the other properties are plain. Back dismisses the view as a dialog. Share
    /// starts hidden and, when run, hands its items to a sharing dialog. Subclasses such as
    /// ContentCachePdfViewModel supply the bytes.
    /// </summary>
    public class PdfViewModel : ViewModel, IPdfViewModel
    {
        public IImage BackImage { get; set; } = CommonImageRessource.ICON_NAV_BACK;

        public PdfViewModel(ICoreApp coreApp) : base(coreApp)
        {
            BackCommand = new AsyncCommand(async () =>
            {
                await Presenter.DismissDialogAsync(this);
            });

            ShareButtonVisibility = VisibilityState.Hidden;
            ShareCommand = new AsyncCommand(this, async (cmd, parameters) =>
            {
                // The first parameter must itself be a non-empty object array: Execute with [[a,
                // b]] shares a and b, while [a] or [[]] does nothing.
                if (parameters?.Length > 0 && parameters[0] is object[] itemsToShare && itemsToShare.Length > 0)
                {
                    // A sharing view model is fetched from the service container on each run.
                    var sharingModal = CoreApp.GetService<ISharingViewModel>();

                    sharingModal.ItemsToShare = itemsToShare;

                    await Presenter.PresentDialogAsync(sharingModal);
                }
            });
        }

        #region Properties

        public byte[] Bytes
        {
            get => Get<byte[]>();
            set => Set(value);
        }

        public VisibilityState ShareButtonVisibility
        {
            get => Get<VisibilityState>();
            set => Set(value);
        }

        /// <summary>
        /// A plain property; ContentCachePdfViewModel sets it from the file name passed to Setup.
        /// </summary>
        public string PdfFileName { get; set; }
        #endregion

        #region Commands
        public ITextResource ShareButtonText => Text.EXPORT;

        public ICommand BackCommand { get; }
        public bool BackImageHidden { get; set; }
        public ICommand ProgressCommand { get; set; }
        public ICommand ShareCommand { get; set; }
        #endregion
    }
}
