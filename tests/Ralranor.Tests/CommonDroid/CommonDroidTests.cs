/*
 * Exercises the common Android layer through the shared head in CommonDroidHead. The tests cover
 * the presenter mapping view models to view types, layouts, fragments and list rows, a data-bound
 * list screen, the ticket recycler adapter, the head's type converters, and the paging fragment
 * keeping pager and view model on one tab. View models are DispatchProxy objects backed by Stub,
 * whose per-member answers are set by member name, such as "get_Items". Every test draws on the
 * one lazily built CoreApp, so services obtained from it are shared across tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Android.App;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using AndroidX.ViewPager2.Widget;
using Google.Android.Material.Tabs;
using Ralranor.App.Common.BarcodeImplemantation;
using Ralranor.App.Common.Droid.Utilities;
using Ralranor.App.Common.Droid.Views;
using Ralranor.App.Common.Droid.Views.Dialogs;
using Ralranor.App.Common.Droid.Views.Product;
using Ralranor.App.Common.Enquiry.Droid.Settings;
using Ralranor.App.Common.Enquiry.Droid.Views;
using Ralranor.App.Common.Enquiry.ViewModels;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.ProductPresentation;
using Ralranor.App.Common.Theme;
using Ralranor.App.Common.ViewModels;
using IPinSetupViewModel = Ralranor.App.Common.ViewModels.PinViewModels.IPinSetupViewModel;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.DataBinding;
using Ralranor.App.Core.Droid;
using Ralranor.App.Core.Droid.Adapter;
using Ralranor.App.Core.Droid.Architecture;
using Ralranor.App.Core.Droid.Contracts;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.Core.Theme;
using Xunit;
using Droid = Ralranor.App.Common.Droid.Resource;
using RecyclerView = Ralranor.App.Core.Droid.Widget.RecyclerView;

namespace Ralranor.Tests.CommonDroid
{
    public class CommonDroidTests
    {
        /// <summary>
        /// The cast goes through object because C# does not convert a type parameter to Stub
        /// directly. The proxy derives from Stub, so the cast succeeds.
        /// </summary>
        private static T Proxy<T>(out Stub stub)
        {
            var proxy = DispatchProxy.Create<T, Stub>();
            stub = (Stub)(object)proxy;
            return proxy;
        }

        /// <summary>
        /// For view models whose members the test never answers.
        /// </summary>
        private static T Proxy<T>() => Proxy<T>(out _);

        [Fact]
        public void ThePresenter_MapsScreensToTheirViewsLayoutsAndFragments_AndEachItemToItsRow()
        {
            // The cast to the head's Presenter reaches ViewTypeOf, which exposes the protected
            // GetViewType.
            var presenter = (CommonDroidHead.Presenter)CommonDroidHead.CoreApp.GetService<IAndroidPresenter>();

            Assert.Equal(typeof(BarcodeView), presenter.ViewTypeOf(Proxy<IBarcodeViewModel>()));
            Assert.Equal(typeof(TicketInfoDialogView), presenter.ViewTypeOf(Proxy<ITicketInfoExportDialogViewModel>()));
            Assert.Equal(Droid.Layout.view_list_selection_dialog, presenter.GetActivityLayout(Proxy<IListSelectionDialogViewModel>()));
            Assert.Equal(Droid.Layout.view_pin_input, presenter.GetActivityLayout(Proxy<IPinSetupViewModel>()));
            Assert.IsType<TicketShopView>(presenter.CreateFragment(Proxy<ITicketShopViewModel>()));

            // The enquiry's request parameter dialogs get their own views.
            CommonEnquiryDroidInitialization.InitializePresenter(presenter);
            // This mapping exists only after InitializePresenter has run on the presenter.
            Assert.Equal(typeof(ListSelectionDialogSingleRequestParamView), presenter.ViewTypeOf(Proxy<IBaseSingleRequestParamSelectionViewModel>()));

            // A drop-down choice is a picker row only in a picker; a subtype gets its own row before
            // its base type; text with markup gets the HTML row; a plain string only in a list dialog.
            var dropDown = Proxy<IListSelectionDropDownViewModel>(out var dropDownStub);
            // Without an IsPickerView answer the choice gets the single drop-down row; once the
            // stub answers true, the same choice gets the picker row.
            var choice = new SingleDropDownSelectionModel("A", "A", null);
            Assert.Equal(Droid.Layout.list_item_single_drop_down, presenter.GetListItemResource(dropDown, choice));
            dropDownStub.Answers["get_IsPickerView"] = _ => true;
            Assert.Equal(Droid.Layout.list_item_drop_down, presenter.GetListItemResource(dropDown, choice));
            Assert.Equal(Droid.Layout.menu_item_styled_two_button_header,
                presenter.GetListItemResource(null, new StyledTwoButtonHeaderMenuItem(null, null)));
            Assert.Equal(Droid.Layout.menu_item_text_html, presenter.GetListItemResource(null, new StyledTextMenuItem { HasHtmlContent = true }));
            Assert.Equal(Droid.Layout.menu_item_text, presenter.GetListItemResource(null, new StyledTextMenuItem()));
            Assert.Equal(Droid.Layout.list_item_drop_down_default, presenter.GetListItemResource(dropDown, "Zone A"));
            // A plain string under a screen that is no list dialog gets 0, meaning no row layout.
            Assert.Equal(0, presenter.GetListItemResource(Proxy<IBarcodeViewModel>(), "Zone A"));
        }

        // A list bound to a data source gets the app's adapter; each row is the presenter's row
        // layout bound to its item, and a tap on a row runs the screen's command with that item.
        [Fact]
        public async Task AListScreen_ShowsEachItemInItsRow_AndATapSelectsThatItem()
        {
            var coreApp = CommonDroidHead.CoreApp;
            // Completes with the parameters the select command receives; TrySetResult keeps a
            // second run of the command from throwing.
            var selected = new TaskCompletionSource<object[]>();
            var viewModel = Proxy<IListSelectionDialogViewModel>(out var stub);
            var items = new InMemoryDataSource<string>(new ObservableList<string> { "Zone A", "Zone B" });
            stub.Answers["get_Items"] = _ => items;
            // The command's parameters array is what the assertion compares, so the tapped row
            // must pass exactly its item.
            var select = new AsyncCommand(parameters => { selected.TrySetResult(parameters); return Task.CompletedTask; });
            stub.Answers["get_SelectItemCommand"] = _ => select;

            // The dialog's own layout is inflated with no parent; only its bindings tie it to the
            // view model.
            var screen = (ViewGroup)LayoutInflater.From(new Activity()).Inflate(Droid.Layout.view_list_selection_dialog, null, false);
            var bindings = coreApp.GetService<IBindingManager>();
            // Bindings must be created from the views before ReBindAll can attach them to the view
            // model.
            bindings.CreateBindings(ViewHierarchyWalker.FindAllViewsWithBindings(screen));
            bindings.ReBindAll(viewModel, null);

            // Single fails if the layout holds no list or more than one.
            var list = FindAll<RecyclerView>(screen).Single();
            Assert.IsType<DatasourceRecyclerViewAdapter>(list.Adapter);
            // The rows are read straight after binding, so the adapter must have laid them out by
            // then.
            var rows = Enumerable.Range(0, list.ChildCount).Select(list.GetChildAt).ToList();
            Assert.Equal(new[] { "Zone A", "Zone B" }, rows.Select(row => FindAll<TextView>(row).Single().Text));

            rows[1].PerformClick();
            // The wait is capped so that a tap that never reaches the command fails the test
            // instead of hanging it.
            Assert.Equal(new object[] { "Zone B" }, await selected.Task.WaitAsync(TimeSpan.FromSeconds(5)));
        }

        /// <summary>
        /// Keeps the item of its last ReBind, so the test can see which item each row holds.
        /// </summary>
        private sealed class TicketRow : AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder, ITicketViewHolder
        {
            public TicketRow(View view) : base(view) { }
            public object Item { get; private set; }
            public void ReBind(System.ComponentModel.INotifyPropertyChanged viewModel, object itemDataModel) => Item = itemDataModel;
        }

        // The wallet's adapter makes each row with the head's holder and rebinds it to its item.
        [Fact]
        public void TheTicketAdapter_BindsEachRowsHolderToItsItem_AndKeepsTheHolders()
        {
            var coreApp = CommonDroidHead.CoreApp;
            var items = new InMemoryDataSource<string>(new ObservableList<string> { "Zone A", "Zone B" });
            // The factory lambda makes each row's holder; this test's holder implements
            // ITicketViewHolder.
            var adapter = new CustomRecyclerViewAdapter(coreApp, items, Proxy<IListSelectionDialogViewModel>(), (view, viewModel) => new TicketRow(view));

            // Setting the adapter on a new list is enough to create and bind the rows; the list
            // itself is not kept.
            new RecyclerView(new Activity()) { Adapter = adapter };

            // The holders come back in item order, each bound to its own item.
            Assert.Equal(new[] { "Zone A", "Zone B" }, adapter.TicketViewHolders.Cast<TicketRow>().Select(row => row.Item));
        }

        /// <summary>
        /// A holder that does not implement ITicketViewHolder.
        /// </summary>
        private sealed class PlainRow : AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder
        {
            public PlainRow(View view) : base(view) { }
        }

        // A head's holder that is no ticket holder still shows its row; only ticket holders are kept.
        [Fact]
        public void TheTicketAdapter_ShowsARowOfAHolderThatIsNoTicketHolder()
        {
            var items = new InMemoryDataSource<string>(new ObservableList<string> { "Zone A" });
            var adapter = new CustomRecyclerViewAdapter(CommonDroidHead.CoreApp, items, Proxy<IListSelectionDialogViewModel>(), (view, viewModel) => new PlainRow(view));

            var list = new RecyclerView(new Activity()) { Adapter = adapter };

            // The row is still shown although its holder is not kept.
            Assert.Equal(1, list.ChildCount);
            Assert.Empty(adapter.TicketViewHolders);
        }

        [Fact]
        public void TheHeadsConverters_MakeDrawablesOfBarcodesAndOfTheImagesAndFontsItShips()
        {
            var coreApp = CommonDroidHead.CoreApp;
            var converter = coreApp.GetService<ITypeConverter>();

            // A Base64Image of three bytes still converts to a BitmapDrawable.
            var barcode = converter.ConvertType<Drawable>(new Base64Image(Convert.ToBase64String(new byte[] { 1, 2, 3 })));
            Assert.IsType<BitmapDrawable>(barcode);
            // A Base64Image with no content converts to null.
            Assert.Null(converter.ConvertType<Drawable>(new Base64Image(null)));

            Assert.NotNull(coreApp.ConvertImageRes(CommonImageRessource.ICON_NAV_BACK));
            // An image name the head has no resource for gives null.
            Assert.Null(coreApp.ConvertImageRes(new ImageRessource("NOT_SHIPPED")));
            // The font named "regular" maps to the head's font_regular constant, through the
            // Resource.Style type the head gave RessourcesTypeConverter.
            Assert.Equal(Resource.Style.font_regular, coreApp.ConvertFontRes(new Font { Name = "regular" }));
        }

        private sealed class Page : ViewModel
        {
            public Page(ICoreApp coreApp) : base(coreApp) { }
        }

        /// <summary>
        /// Three tabs, which the tab strip must match one for one.
        /// </summary>
        private sealed class Pages : PagingViewModel
        {
            public Pages(ICoreApp coreApp) : base(coreApp)
            {
                Tabs.Add(new Page(coreApp));
                Tabs.Add(new Page(coreApp));
                Tabs.Add(new Page(coreApp));
            }
        }

        private sealed class PagesView : PagingFragmentView
        {
            public PagesView(IPagingViewModel viewModel) : base(viewModel) { }
            /// <summary>
            /// The onboarding layout carries the PagingViewPager and PagingTabLayout ids that the
            /// test looks up.
            /// </summary>
            protected override int LayoutId => Droid.Layout.view_onboarding;
        }

        // The pages open on the first tab whatever the view model held; a swipe selects the view
        // model's tab and the view model's tab moves the pager; the strip has a tab a page.
        [Fact]
        public void APagingView_OpensOnTheFirstTab_AndKeepsPagerAndViewModelOnTheSameTab()
        {
            var coreApp = CommonDroidHead.CoreApp;
            // Starting on tab 2 shows that opening the view resets the view model to 0.
            var pages = new Pages(coreApp) { CurrentTabIndex = 2 };
            var fragment = new PagesView(pages) { CoreApp = coreApp };
            // OnCreate is called by hand before OnCreateView, in the order the fragment lifecycle
            // uses.
            fragment.OnCreate(null);
            var view = fragment.OnCreateView(LayoutInflater.From(new Activity()), null, null);
            var pager = view.FindViewById<ViewPager2>(Droid.Id.PagingViewPager);

            Assert.Equal(0, pages.CurrentTabIndex);
            Assert.Equal(3, view.FindViewById<TabLayout>(Droid.Id.PagingTabLayout).TabCount);

            // The link runs both ways: moving the pager sets the view model's tab, and setting the
            // tab moves the pager.
            pager.CurrentItem = 2;
            Assert.Equal(2, pages.CurrentTabIndex);

            pages.CurrentTabIndex = 1;
            Assert.Equal(1, pager.CurrentItem);
        }

        /// <summary>
        /// Depth first, with a parent yielded before its children; the root itself is included when
        /// it is a T.
        /// </summary>
        private static IEnumerable<T> FindAll<T>(View view) where T : View
        {
            if (view is T found)
                yield return found;
            if (view is ViewGroup group)
                for (var i = 0; i < group.ChildCount; i++)
                    foreach (var child in FindAll<T>(group.GetChildAt(i)))
                        yield return child;
        }
    }
}
