/*
 * Web view task that adds a back image to the view model built by BaseWebViewTask and otherwise
 * inherits all of its behavior.
 */
using System;
using System.Collections.Generic;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.WebView;
using Ralranor.App.Common.Theme;

namespace Ralranor.App.Common.WebView
{
	public class CommonWebViewTask: BaseWebViewTask
	{
		/// <summary>
		/// Defaults to the common back navigation icon and can be replaced at any time before a
		/// view model is created.
		/// </summary>
		public IImage BackImage { get; set; } = CommonImageRessource.ICON_NAV_BACK;
        public CommonWebViewTask(IServiceProvider serviceProvider, IPresenter presenter, IExternalBrowserService externalBrowserService, WebViewTaskConfig webViewTaskConfig) : base(serviceProvider, presenter, externalBrowserService, webViewTaskConfig)
        {
        }

		/// <summary>
		/// The base class builds the view model first, and BackImage is then overwritten on it, so
		/// the value read is the task's current BackImage.
		/// </summary>
		protected override IWebViewTaskViewModel CreateViewModel(string htmlContent, ITextResource browserTitle, List<string> urlList, bool contentIsLink = false)
		{
			var viewModel = base.CreateViewModel(htmlContent, browserTitle, urlList, contentIsLink);
            viewModel.BackImage = BackImage;
			return viewModel;
		}
	}
}
