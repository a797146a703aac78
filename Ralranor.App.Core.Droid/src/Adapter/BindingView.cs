using System;
using System.ComponentModel;
using Android.Content;
using Android.Util;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.DataBinding;
using Ralranor.App.Core.Droid.Architecture;
using Ralranor.App.Core.Logging;

namespace Ralranor.App.Core.Droid.Adapter;

/// <summary>
///     Provides a specialized view which automatically does its data binding when drilling
///     data through the AdapterView's data traversal.
///     Normally <see cref="BindingView" />s should be designated inside your layout XML
///     files as the root of each element which is spawned by
///     <see cref="T:Android.Widget.ArrayAdapter" />s, <see cref="T:Android.Widget.SimpleCursorAdapter" />s and similar.
/// </summary>
public class BindingView : Android.Widget.LinearLayout, Ralranor.App.Core.Droid.Contracts.ICoreAppView
{
    private IBindingManager _bindingManager;

    public ICoreApp CoreApp { get; set; }

    /// <summary>
    /// Xamarin uses this constructor to wrap an existing Java instance of this view.
    /// </summary>
    public BindingView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference,
        transfer)
    {
    }

    public BindingView(Context context) : base(context)
    {
    }

    public BindingView(Context context, IAttributeSet attrs) : base(context, attrs)
    {
    }

    public BindingView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
    {
    }

    public BindingView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs,
        defStyleAttr, defStyleRes)
    {
    }

    /// <summary>
    ///     Called by built in surfaces once after inflation or at first attach.
    ///     This can only be called once for the lifetime of the view so do not rely
    ///     OnFinishInflate within BindingView subclasses
    /// </summary>
    public void FirstInit()
    {
        // CoreApp must be assigned before this call, because the binding manager is resolved from
        // it.
        _bindingManager = CoreApp.GetService<IBindingManager>();

        var viewsWithBindings = ViewHierarchyWalker.FindAllViewsWithBindings(this);

        _bindingManager.CreateBindings(viewsWithBindings);
    }

    public void Rebind(INotifyPropertyChanged? viewModel, object? itemModel)
    {
        // FirstInit must have run first; until then _bindingManager is null and this call throws.
        _bindingManager.ReBindAll(viewModel, itemModel);
    }

    protected override void OnDetachedFromWindow()
    {
        base.OnDetachedFromWindow();

        // Null-conditional because the view can detach before FirstInit ran, leaving no binding
        // manager to release.
        _bindingManager?.UnBind();

        // CoreApp may still be unset at detach, so the log is skipped then.
        CoreApp?.AppLog.Info("### !BindingView unbind!");
    }
}
