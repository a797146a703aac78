/*
 * Rebuilds this layout's children from a list of models, giving each TabCategoryButton an equal
 * weighted share of the width.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Ralranor.App.Common.Models;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Droid.Contracts;
using System;
using System.Collections.Generic;

namespace Ralranor.App.Common.Droid.Widget;
public class TabCategoryButtons : LinearLayout, ICoreAppView
{
    public ICoreApp CoreApp { get; set; }
    public TabCategoryButtons(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
    {

    }
    public TabCategoryButtons(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
    {

    }
    public TabCategoryButtons(Context context, IAttributeSet attrs) : base(context, attrs)
    {

    }
    public TabCategoryButtons(Context context) : base(context)
    {

    }
    public List<TabCategoryButtonModel> Buttons
    {
        get
        {
            return null;
        }
        set
        {
            // A null list leaves the current buttons in place.
            if (value == null)
            {
                return;
            }
            // Clears old buttons so repeated assignments replace rather than append; an empty list
            // ends here with no children.
            RemoveAllViews();
            foreach (var item in value)
            {
                // CoreApp is read here, so it must be set before Buttons is assigned.
                var control = new TabCategoryButton(CoreApp, Context, item)
                {

                    Id = View.GenerateViewId()
                };
                control.SetupUI();
                // Zero width plus weight splits the width evenly; for 4 items each weight is 1/4 =
                // 0.25.
                control.LayoutParameters = new LayoutParams(0, LayoutParams.WrapContent)
                {
                    Weight = 1 / (float) value.Count
                };

                AddView(control);
            }
        }
    }
}
