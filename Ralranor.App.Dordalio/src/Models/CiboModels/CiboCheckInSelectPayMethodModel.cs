/*
 * A check-in menu button that shows the user's favorite pay method and lets them add or edit one.
 * On construction it subscribes to the payment helper's favorite-changed event and runs the
 * handler once to fill the title, subtitle and image. Each later change re-reads the favorite
 * offline and raises SelectedPayMethodChanged. A tap runs SelectTask, which uses the loading
 * indicator's visibility as a busy flag around the add/edit flow. Dispose removes the event
 * subscription.
 */
using Ralranor.App.Common.Extensions;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.Payment;
using Ralranor.App.Common.Theme;
using Ralranor.App.Common.ViewModels.Settings;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.VasWebApi.Contracts.Payment;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Dordalio.Theme;
using System;
using System.Threading.Tasks;
using Ralranor.App.Core.Architecture;
using static Ralranor.App.UITest.Shared.UITestAutomation;

namespace Ralranor.App.Dordalio.Models.CiboModels
{
    public class CiboCheckInSelectPayMethodModel : StyledSimpleButtonMenuItem, IDisposable
    {
        private const float NavImageWidthAndHeight = 14;
        private const float PayMethodWidthAndHeight = 60;
        private readonly IPaymentHelper _paymentHelper;
        private bool _isDisposed;

        public CiboCheckInSelectPayMethodModel() : base()
        {
            _paymentHelper = CoreApp.Resolve<IPaymentHelper>();
            // The helper now holds a delegate to this model, so the subscription lasts until
            // Dispose(true) removes it.
            _paymentHelper.FavoritePayMethodChanged += FavoritePayMethodChanged;
            this.NavImageHeight = NavImageWidthAndHeight;
            this.NavImageWidth = NavImageWidthAndHeight;
            this.TitleImageHeight = PayMethodWidthAndHeight;
            this.TitleImageWidth = PayMethodWidthAndHeight;

            LoadingIndicatorVisibility = VisibilityState.Collapsed;

            LoadingIndicatorColor = new LoadingIndicatorItemColorsModel()
            {
                BackgroundColor = DordalioColor.CiboLoadingIndicatorBackgroundColor,
                ContentColor = DordalioColor.CiboLoadingIndicatorContentColor
            };

            this.Colors.NavImageColor = DordalioColor.CiboEditPayMethodTint;
            this.NavImageResource = CommonImageRessource.ICON_NAV_EDIT;
            this.ButtonCommand = new AsyncCommand(SelectTask);
            // Fills the initial display from the current favorite; the SelectedPayMethodChanged it
            // raises has no subscribers yet.
            FavoritePayMethodChanged(this, null);
        }

        ~CiboCheckInSelectPayMethodModel()
        {
            Dispose(false);
        }

        public LoadingIndicatorItemColorsModel LoadingIndicatorColor { get; }
        public VisibilityState LoadingIndicatorVisibility { get => Get<VisibilityState>(); private set => Set(value); }
        public PayMethodModel CurrentPayMethod { get; private set; }
        public bool HasPayMethod => CurrentPayMethod != null;
        public event EventHandler SelectedPayMethodChanged;

        private async Task SelectTask()
        {
            // Collapsed means idle, so a tap while a flow is running does nothing and add/edit
            // flows never overlap.
            if (LoadingIndicatorVisibility == VisibilityState.Collapsed)
            {
                LoadingIndicatorVisibility = VisibilityState.Visible;
                PayMethodModel payMethoed;
                try
                {
                    payMethoed = await _paymentHelper.CreateNewPayMethod(PayMethodsViewModelInitType.AddEdit);
                }
                finally
                {
                    // Reset even when add/edit fails, so a later tap is not taken for a running one.
                    LoadingIndicatorVisibility = VisibilityState.Collapsed;
                }

                // A prepay result only brings up a warning. The label is still set by
                // FavoritePayMethodChanged, which drops prepay methods.
                if (payMethoed?.WebApiPayMethod?.ChargeCardType == ChargeCardTypeEnum.Prepay)
                {
                    await CoreApp.Resolve<IAppContext>().Presenter.ShowMessageAsync(CoreApp.Resolve<IAppContext>().GetResString(DordalioText.CIBO_PREPAY_NOT_AVAILABLE_ERROR), CoreApp.Resolve<IAppContext>().GetResString(Text.OPEN_BASKET_TITLE_WARNING), new Id(""), CoreApp.Resolve<IAppContext>().GetResString(Text.MENU_ITEM_OK));
                }
            }
        }

        private void FavoritePayMethodChanged(object sender, EventArgs e)
        {
            CurrentPayMethod = _paymentHelper.GetFavoritePayMethodOffline();
            // A prepay favorite is treated as no pay method. CurrentPayMethod becomes null,
            // HasPayMethod is false, the title shows the no-pay-method text, the subtitle is empty
            // and the image is null.
            var isPrepay = CurrentPayMethod?.WebApiPayMethod?.ChargeCardType == ChargeCardTypeEnum.Prepay;
            var pm = (CurrentPayMethod != null && !isPrepay);
            CurrentPayMethod = isPrepay ? null : CurrentPayMethod;

            this.Title = pm ? "" : CoreApp.Resolve<IAppContext>().GetResString(DordalioText.CIBO_CHECKIN_VIEW_NO_PAYMETHOD);
            // A method with Title "Card" and SubTitle "1234" shows as "Card (1234)"; the title
            // line is left empty in that case.
            this.SubTitle = pm ? $"{CurrentPayMethod.Title} ({CurrentPayMethod.SubTitle})" : "";
            this.TitleImageResource = CurrentPayMethod?.CardTypeImage;
            // Raised on every call, even when the favorite did not actually change.
            SelectedPayMethodChanged?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!_isDisposed)
            {
                // The finalizer passes false, so only an explicit Dispose unsubscribes from the
                // helper; _isDisposed makes repeated calls do nothing.
                if (disposing)
                {
                    _paymentHelper.FavoritePayMethodChanged -= FavoritePayMethodChanged;
                }
                _isDisposed = true;
            }
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            // After an explicit dispose the finalizer has nothing left to do, so it is skipped.
            GC.SuppressFinalize(this);
        }
    }
}
