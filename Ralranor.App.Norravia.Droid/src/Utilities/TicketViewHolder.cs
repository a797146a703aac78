/*
 * A RecyclerView view holder for one wallet ticket row. It binds the row's views, drives a scale
 * ("heart") animation and a time-progress view from the wallet's Updating flag, and opens a
 * ticket's barcode fullscreen when the barcode is tapped. The constructor hands the app to every
 * ICoreAppView in the row, creates the data bindings and looks up the animated views. It then
 * requires a WalletViewModel and subscribes to its PropertyChanged. ReBind reapplies the bindings
 * whenever the holder is reused for another item.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Android.Animation;
using Android.Content;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Ralranor.App.Common.Droid.Utilities;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Common.Wallet;
using Ralranor.App.Common.ZCheckOutStuff;
using Ralranor.App.Common.ZCheckOutStuff.AuslagernTicketingService.TicketingServiceContracts;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.BaseClasses;
using Ralranor.App.Core.DataBinding;
using Ralranor.App.Core.Droid;
using Ralranor.App.Core.Droid.Architecture;
using Ralranor.App.Core.Droid.Contracts;
using Ralranor.App.Core.Droid.Utilities;
using Ralranor.App.Core.Droid.Widget;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Core.Logging;
using ImageView = Ralranor.App.Core.Droid.Widget.ImageView;
using RecyclerView = AndroidX.RecyclerView.Widget.RecyclerView;

namespace Ralranor.App.Norravia.Droid.Utilities
{
    public class TicketViewHolder : RecyclerView.ViewHolder, ITicketViewHolder
    {
        private readonly IAppLog _log;
        private readonly WalletViewModel _walletViewModel;

        private SquareImageView _barcodeView;
        private ObjectAnimator _scaleDown;
        private TimeProgressView _timeProgressView;

        public TicketViewHolder(ICoreApp coreApp, View itemView, INotifyPropertyChanged viewModel) : base(itemView)
        {
            _log = coreApp.GetService<IAppLog>();

            View = itemView;
            BindingManager = coreApp.GetService<IBindingManager>();

            // A container row gets the app and bindings on the views found inside it. A
            // single-view row gets them on that view alone.
            switch (itemView)
            {
                case ViewGroup viewGroup:
                {
                    foreach (var coreAppView in viewGroup.FindAllViews<ICoreAppView>())
                    {
                        coreAppView.CoreApp = coreApp;
                    }

                    var bindableViews = viewGroup.FindAllViewsWithBindings();
                    BindingManager.CreateBindings(bindableViews);
                    break;
                }
                default:
                    if (itemView is ICoreAppView coreView)
                        coreView.CoreApp = coreApp;
                    BindingManager.CreateBindings(new[] { itemView });
                    break;
            }

            // This must run before ChangeAnimationState below. That method does nothing while
            // _timeProgressView is still null, and the heart methods return early while _scaleDown
            // is null.
            ResizeViews();

            // Any view model that is not a WalletViewModel, including null, makes the cast yield
            // null and the constructor throw. By that point the bindings have already been
            // created.
            _walletViewModel = viewModel as WalletViewModel;
            if (_walletViewModel == null)
                throw new ArgumentNullException(nameof(_walletViewModel), "WalletViewModel darf nicht null sein");
            _walletViewModel.PropertyChanged += WalletViewModelPropertyChanged;
            ChangeAnimationState(_walletViewModel.Updating);
        }

        public View View { get; }

        private IBindingManager BindingManager { get; }

        private void WalletViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only changes to Updating matter here. Every other property change is ignored.
            if (e.PropertyName != nameof(WalletViewModel.Updating)) return;

            ChangeAnimationState(_walletViewModel.Updating);
        }

        public void ChangeAnimationState(bool shouldRun)
        {
            // Rows without a time-progress view leave the heart animation untouched as well, even
            // if the icon and its animation exist.
            if (_timeProgressView != null)
            {
                if (shouldRun)
                {
                    _log?.Info("######----- Start heart ");
                    ActivateHeartAnimation();
                    _timeProgressView.ShouldUpdate = true;
                }
                else
                {
                    _log?.Info("######----- Stop heart ");
                    DeactivateHeartAnimation();
                    _timeProgressView.ShouldUpdate = false;
                }
            }
        }

        private void ResizeViews()
        {
            // Any failure while finding the icon or building the animation is swallowed. That
            // leaves _scaleDown null, so both heart methods return without acting.
            try
            {
                // The animator scales the icon from full size (1.0) down to 0.7, with a duration
                // value of 350.
                const float scaleStart = 1.0f;
                const float scaleEnd = 0.7f;
                const int duration = 350;
                var priceLevelIcon = View.FindViewById<ImageView>(Resource.Id.productDialog_info_tariffPoint_icon);
                _scaleDown = ViewAnimations.ScaleDownAnimation(
                    priceLevelIcon, scaleStart, scaleEnd, duration);
            }
            catch
            {
            }

            _timeProgressView = View.FindViewById<TimeProgressView>(Resource.Id.wallet_item_timeProgress);

            _barcodeView = View.FindViewById<SquareImageView>(Resource.Id.walletView_item_barCode);
            if (_barcodeView != null) _barcodeView.Click += BarcodeViewClick;
        }

        private async void BarcodeViewClick(object sender, EventArgs e)
        {
            // The holder's adapter position indexes only the TicketItemModel entries of Tickets. A
            // position outside that range, or a negative one, yields null and the tap does
            // nothing.
            var ticketItem = _walletViewModel.Tickets.OfType<TicketItemModel>().ElementAtOrDefault(BindingAdapterPosition);

            if (ticketItem != null)
            {
                await ticketItem.OpenBarcodeFullscreenCommand.Execute(_barcodeView);
            }
        }


        private void DeactivateHeartAnimation()
        {
            // The animation is paused only while it is running and not already paused. A missing,
            // stopped or paused animator is left as it is.
            if (_scaleDown == null || !_scaleDown.IsRunning || _scaleDown.IsPaused) return;
            _log.Info("######----- Animation pause ");
            _scaleDown.Pause();
        }


        /// <summary>
        /// The animation starts when it is not running and resumes when it is paused. An animation
        /// that is already running unpaused is left alone, so repeated calls do not restart it.
        /// </summary>
        private void ActivateHeartAnimation()
        {
            if (_scaleDown == null) return;
            if (!_scaleDown.IsRunning)
            {
                _log.Info("######----- Animation start ");
                _scaleDown.Start();
            }
            else
            {
                if (!_scaleDown.IsPaused) return;
                _log.Info("######----- Animation resume ");
                _scaleDown.Resume();
            }
        }

        /// <summary>
        /// Both the screen's view model and the row's item are passed on, so the existing bindings
        /// are reapplied to the new item.
        /// </summary>
        public virtual void ReBind(INotifyPropertyChanged viewModel, object itemDataModel)
        {
            BindingManager.ReBindAll(viewModel, itemDataModel);
        }
    }
}
