/*
 * Declares a dark and light theme choice, plus callback signatures that resolve layouts, view
 * types and binding view holders from view models and list items.
 */
namespace Ralranor.App.Core.Droid.Architecture;

using System;
using System.ComponentModel;
using Android.Content;
using Android.Views;
using AndroidX.Fragment.App;
using Adapter;
using Threading;

public enum Theme
{
    Dark = 0,
    Light
}

public delegate BindingViewHolder BindingViewHolderProviderDelegate(ViewGroup parent, int viewType);
public delegate int LayoutProviderDelegate(Core.Architecture.IViewModel viewModel);
public delegate Type ViewTypeLayoutProviderDelegate(INotifyPropertyChanged viewModel);
public delegate int ListItemLayoutProviderDelegate(INotifyPropertyChanged viewModel, object itemModel);
