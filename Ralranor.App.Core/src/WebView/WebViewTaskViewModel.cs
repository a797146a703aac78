/*
 * Backs the web view dialog: Setup fills the title, content and URL list, and the outcome leaves
 * through Result. WebViewTaskResult records a result and then dismisses the dialog, while
 * BackCommand dismisses it without one and leaves Result null.
 */
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Ralranor.App.Core.WebView
{
    public class WebViewTaskViewModel : ViewModel, IWebViewTaskViewModel
    {
        public WebViewTaskViewModel(ICoreApp coreApp) : base(coreApp)
        {
            BackCommand = new AsyncCommand(async () => { await Presenter.DismissDialogAsync(this); });
        }

        public void Setup(string content, ITextResource title, List<string> urlList, bool contentIsLink = false)
        {
            // A null title gives an empty string instead of a resource lookup.
            Title = title != null ? GetResString(title) : "";
            Content = content;
            UrlList = urlList;
            ContentIsLink = contentIsLink;
        }

        public string Content { get; set; }
        public List<string> UrlList { get; set; }
        public bool ContentIsLink { get; set; }

        public WebViewResult Result { get; private set; }
        public ICommand BackCommand { get; }
        public bool BackImageHidden { get; set; }
        public IImage BackImage { get => Get<IImage>(); set => Set(value); }

        public void SetTitle(System.Enum title)
        {

        }

        public async Task WebViewTaskResult(WebViewResult result)
        {
            // Result is assigned before dismissal, so it is already in place when the dialog
            // closes.
            Result = result;
            await Presenter.DismissDialogAsync(this);
        }
    }
}
