/*
 * Builds a two-column list of label and value rows inside a constraint layout whenever Items is
 * assigned. The setter clears existing children and turns each visible StyledLabelValueMenuItem
 * into a label and value text pair, optionally followed by a divider. It records every constraint
 * in one ConstraintSet that is applied at the end. A single barrier after the widest label splits
 * the columns, so every value starts at the same horizontal position. Colors are resolved through
 * CoreApp, which must be set before Items is assigned with any visible styled item.
 */
namespace Ralranor.App.Common.Droid.Widget
{
    using System.Collections.Generic;
    using global::Android.Content;
    using global::Android.Runtime;
    using global::Android.Util;
    using global::Android.Views;
    using global::Android.Widget;
    using AndroidX.ConstraintLayout.Widget;
    using Ralranor.App.Core.Architecture;
    using Ralranor.App.Core.Droid;
    using SDroid = Ralranor.App.Core.Droid;
    using SDWidget = Ralranor.App.Core.Droid.Widget;

    public class LabelValueListView: 
        SDWidget.ConstraintLayout,
        SDroid.Contracts.ICoreAppView
    {
        public ICoreApp CoreApp { get; set; }

        /// <summary>
        /// Used by the Android runtime when it wraps an existing Java instance; the other
        /// constructors match the standard view constructors, including those used when inflating
        /// from XML.
        /// </summary>
        public LabelValueListView(
            nint javaReference, 
            JniHandleOwnership transfer) :
            base(javaReference, transfer)
        {
        }

        public LabelValueListView(Context context) :
            base(context)
        {
        }

        public LabelValueListView(
            Context context,
            IAttributeSet attrs) :
            base(context, attrs)
        {
        }

        public LabelValueListView(
            Context context,
            IAttributeSet attrs,
            int defStyleAttr) :
            base(context, attrs, defStyleAttr)
        {
        }

        public LabelValueListView(
            Context context,
            IAttributeSet attrs,
            int defStyleAttr,
            int defStyleRes) :
            base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        public IEnumerable<Core.Menus.MenuItem> Items 
        { 
            get => null;
            set
            {
                // A null assignment leaves the current rows untouched, while an empty collection
                // clears them all and yields an empty layout.
                if (value == null)
                {
                    return;
                }

                // Each assignment rebuilds the whole list, so earlier rows and dividers are
                // discarded.
                this.RemoveAllViews();

                var barrier = new Barrier(this.Context)
                {
                    Id = View.GenerateViewId(),
                };

                // lastView holds the bottom-most view so far, either a value text or a divider,
                // and the next row's value text is stacked under it.
                View lastView = null;
                var labelIds = new List<int>();
                var cSet = new ConstraintSet();

                foreach (var menuItem in value)
                {
                    // Items of other types or not Visible produce no row and no divider, and leave
                    // the stacking unchanged.
                    if (menuItem is Ralranor.App.Common.MenuItems.StyledLabelValueMenuItem item && 
                        menuItem.IsVisible == Core.Utilities.VisibilityState.Visible)
                    {
                        var label = new SDWidget.TextView(this.Context, null, Resource.Style.default_text_small)
                        {
                            Id = View.GenerateViewId(),
                        };

                        var valueText = new SDWidget.TextView(this.Context, null, Resource.Style.default_text_medium)
                        {
                            Id = View.GenerateViewId(),
                        };

                        // Label
                        cSet.ConstrainHeight(label.Id, ViewGroup.LayoutParams.WrapContent);
                        cSet.ConstrainWidth(label.Id, ViewGroup.LayoutParams.WrapContent);
                        cSet.Connect(label.Id, ConstraintSet.Left, ConstraintSet.ParentId, ConstraintSet.Left, 0);
                        cSet.Connect(label.Id, ConstraintSet.Right, barrier.Id, ConstraintSet.Left, 0);
                        // Tying the label's top and bottom to the value text centers it vertically
                        // on the row, whose height the value text sets.
                        cSet.Connect(label.Id, ConstraintSet.Top, valueText.Id, ConstraintSet.Top, 0);
                        cSet.Connect(label.Id, ConstraintSet.Bottom, valueText.Id, ConstraintSet.Bottom, 0);
                        // Bias 1 pushes the label against the barrier, so labels are right-aligned
                        // in the first column.
                        cSet.SetHorizontalBias(label.Id, 1);
                        label.SetPadding(0, 4.ToDiP(), 0, 8.ToDiP());

                        // Value
                        cSet.ConstrainHeight(valueText.Id, ViewGroup.LayoutParams.WrapContent);
                        // Width 0 lets the value stretch between the barrier and the parent's
                        // right edge (0 is ConstraintSet.ParentId), so long text wraps instead of
                        // overflowing.
                        cSet.ConstrainWidth(valueText.Id, 0);
                        cSet.Connect(valueText.Id, ConstraintSet.Left, barrier.Id, ConstraintSet.Right, 0);
                        cSet.Connect(valueText.Id, ConstraintSet.Right, 0, ConstraintSet.Right, 0);
                        cSet.SetHorizontalBias(valueText.Id, 0);
                        // Example: for rows A then B, where A shows a divider, A's value is tied
                        // to the parent top and B's value to the bottom of A's divider.
                        if (lastView != null)
                        {
                            cSet.Connect(valueText.Id, ConstraintSet.Top, lastView.Id, ConstraintSet.Bottom, 0);
                        }
                        else
                        {
                            cSet.Connect(valueText.Id, ConstraintSet.Top, ConstraintSet.ParentId, ConstraintSet.Top, 0);
                        }

                        valueText.SetPadding(0, 8.ToDiP(), 0, 8.ToDiP());
                        valueText.Gravity = GravityFlags.Left;

                        label.Text = item.Title;
                        // CoreApp must be non-null here, or converting the color fails.
                        label.TextColor = this.CoreApp.ConvertColorRes(item.LabelColor);

                        valueText.Text = item.SubTitle;
                        valueText.TextColor = this.CoreApp.ConvertColorRes(item.ValueColor);

                        this.AddView(label);
                        this.AddView(valueText);

                        lastView = valueText;
                        labelIds.Add(label.Id);

                        // The divider becomes the new lastView, so the next row starts below it
                        // rather than below this value.
                        if (menuItem.ShowDivider)
                        {
                            var divider = new SDWidget.SimpleView(this.Context)
                            {
                                Id = View.GenerateViewId(),
                                BackgroundColor = this.CoreApp.ConvertColorRes(item.DividerColor),
                            };

                            cSet.ConstrainHeight(divider.Id, 1.ToDiP());
                            cSet.ConstrainWidth(divider.Id, 0);
                            cSet.Connect(divider.Id, ConstraintSet.Left, ConstraintSet.ParentId, ConstraintSet.Left, 0);
                            cSet.Connect(divider.Id, ConstraintSet.Right, ConstraintSet.ParentId, ConstraintSet.Right, 0);
                            cSet.Connect(divider.Id, ConstraintSet.Top, valueText.Id, ConstraintSet.Bottom, 0);

                            this.AddView(divider);

                            lastView = divider;
                        }
                    }
                }

                var barrierLP = new ConstraintLayout.LayoutParams(ConstraintLayout.LayoutParams.WrapContent, ConstraintLayout.LayoutParams.WrapContent);
                barrier.LayoutParameters = barrierLP;

                // The barrier sits at the end of the widest referenced label, with a margin of 20;
                // with no labels it references nothing.
                cSet.CreateBarrier(barrier.Id, Barrier.End, 20, labelIds.ToArray());

                // ApplyTo must follow all AddView calls, since it sets constraints only on
                // children already present.
                cSet.ApplyTo(this);
            }
        }
    }
}
