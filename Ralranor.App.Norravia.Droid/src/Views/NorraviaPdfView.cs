/*
 * Shows a PDF from the view model's bytes and lets the user share it. Sharing writes the bytes to
 * a PdfExport folder in app storage, wraps the file in a FileProvider URI and sends it with an
 * ACTION_SEND intent. The exported file is remembered in two fields and deleted when the activity
 * is destroyed or the app starts terminating. OnInitializeView subscribes to lifecycle changes,
 * and OnDestroy unsubscribes again.
 */
using System;
using System.IO;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using AndroidX.Core.Content;
using Com.Github.Barteksc.Pdfviewer;
using Google.Android.Material.FloatingActionButton;
using Ralranor.App.Common.ViewModels.Pdf;
using Ralranor.App.Core.BaseTypes;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Droid.Architecture;
using Java.IO;

namespace Ralranor.App.Norravia.Droid.Views
{
    [Activity(Theme = "@style/theme_activity_translucent", WindowSoftInputMode = SoftInput.StateHidden, LaunchMode = LaunchMode.SingleTask, ConfigurationChanges = ConfigChanges.UiMode)]
    public class NorraviaPdfView : ViewModelActivityBase<IPdfViewModel>
    {
        #region Fields

        private const string _pdfExportFolder = "PdfExport";
        /// <summary>
        /// Appended to the package name to form the FileProvider authority, which must match the
        /// provider declared for the app or GetUriForFile throws.
        /// </summary>
        private const string _pdfProvider = ".provider";

        private PDFView _pdfView;
        private Java.IO.File _javaFile;
        private string _internalFilePath;

        #endregion Fields

        #region Properties

        protected override int LayoutId => Resource.Layout.view_pdf_viewer;

        #endregion Properties

        #region Methods

        protected override void OnInitializeView()
        {
            InitializeToolbar(true);

            // Subscribed so that exported files are also removed when the app begins terminating.
            CoreApp.GetService<IAppLifecycleService>().AppStateChanged += AppStateChanged;

            _pdfView = FindViewById<PDFView>(Resource.Id.pdfView);
            var exportPdfButton = FindViewById<FloatingActionButton>(Resource.Id.exportPdfButton);

            if (ViewModel.Bytes != null)
            {
                _pdfView.FromBytes(ViewModel.Bytes).Load();
            }

            exportPdfButton.Click += ShareButtonClick;

        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
        }

        private void DeleteOldExportFiles()
        {
            // The Java file is created from the stored path, so both refer to the same export.
            // Both fields are reset, so a second call, from OnDestroy or from termination, does
            // nothing further.
            if (!string.IsNullOrWhiteSpace(_internalFilePath))
            {
                System.IO.File.Delete(_internalFilePath);
                _internalFilePath = "";
            }

            if (_javaFile != null)
            {
                _javaFile.Delete();
                _javaFile = null;
            }
        }

        private void AppStateChanged(object sender, AppStateChangedEventArgs e)
        {
            if (e.CurrentAppState == AppState.TerminationStarted)
            {
                DeleteOldExportFiles();
            }
        }

        protected override void OnDestroy()
        {
            // CoreApp is null in an activity recreated after the process ended; it never subscribed.
            if (CoreApp != null)
                CoreApp.GetService<IAppLifecycleService>().AppStateChanged -= AppStateChanged;
            base.OnDestroy();
            DeleteOldExportFiles();
        }

        private void ShareButtonClick(object sender, EventArgs e)
        {
            if (ViewModel.Bytes != null)
            {
                var rootPath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), _pdfExportFolder);
                Directory.CreateDirectory(rootPath);

                // FileMode.Create overwrites an earlier export with the same PdfFileName, so
                // repeated shares reuse one file.
                var _AppPdfFilePath = System.IO.Path.Combine(rootPath, ViewModel.PdfFileName);
                using (var stream = new FileStream(_AppPdfFilePath, FileMode.Create, FileAccess.Write))
                {
                    stream.Write(ViewModel.Bytes, 0, ViewModel.Bytes.Length);
                }
                _internalFilePath = _AppPdfFilePath;
            }

            // When Bytes is null, nothing new is written, and the previous export, if it still
            // exists, is shared again.
            if (System.IO.File.Exists(_internalFilePath))
            {
                _javaFile = new Java.IO.File(_internalFilePath);
                var photoURI = FileProvider.GetUriForFile(ApplicationContext, ApplicationContext.PackageName + _pdfProvider, _javaFile);
                Intent shareIntent = new Intent();
                shareIntent.SetAction(Intent.ActionSend);
                shareIntent.SetType("application/pdf");
                shareIntent.PutExtra(Intent.ExtraStream, photoURI);
                StartActivity(shareIntent);
            }
        }

        protected override void OnViewModelUpdate(string propertyChanged)
        {
            // Reloads the viewer whenever the view model replaces Bytes.
            if (propertyChanged == nameof(ViewModel.Bytes))
            {
                _pdfView.FromBytes(ViewModel.Bytes).Load();
            }
        }

        #endregion Methods
    }
}
