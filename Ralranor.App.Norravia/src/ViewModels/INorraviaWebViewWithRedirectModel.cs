/*
 * Back-navigable web view contract: Setup supplies start and redirect URIs, and RedirectResult
 * alone is settable here.
 */
using System;
using Ralranor.App.Core.Architecture;

namespace Ralranor.App.Norravia.ViewModels
{
    public interface INorraviaWebViewWithRedirectModel : IViewModel, IBackableViewModel
    {
        Uri StartUri { get; }
        Uri RedirectUri { get; }
        Uri RedirectResult { get; set; }

        void Setup(Uri startUri, Uri redirectUri);
    }
}
