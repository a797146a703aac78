using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Droid.Architecture;

namespace Ralranor.App.Core.Droid.Contracts;

using System;
using System.ComponentModel;
using Android.Graphics;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using View = Android.Views.View;

/// <summary>
/// Presenter that maps view models to fragments, layouts and list item view holders.
/// </summary>
public interface IAndroidPresenter : IPresenter
{
    /// <summary>
    /// Use this method to associate a specific model with a Fragment creation method.
    /// </summary>
    /// <param name="factoryMethod">a method that returns a Fragment</param>
    /// <typeparam name="TViewModel">The model the view displays</typeparam>
    /// <typeparam name="TView">The Fragment type</typeparam>
    void AddModelToFragmentFactoryAssociation<TViewModel, TView>(Func<TViewModel, Fragment> factoryMethod)
        where TViewModel : IViewModel where TView : Fragment;

    /// <summary>
    /// Checks if a model has an associated Fragment in the PresentationMap!
    /// </summary>
    /// <param name="model"> The model your want to check </param>
    /// <returns> True; if the model is associated to a Fragment</returns>
    bool ContainsViewModelToFragmentFactoryAssociation(IViewModel model);

    /// <summary>
    /// To use the presenter capabilities in a Fragment
    /// </summary>
    /// <param name="viewModel">The model to display in the Fragment</param>
    /// <returns>The constructed Fragment</returns>
    Fragment CreateFragment(IViewModel viewModel);

    /// <summary>
    /// Resolves the layout resource of a list item that could be used in RecyclerView adapter, ListView adapter, ...
    /// </summary>
    /// <param name="viewModel">the view model</param>
    /// <param name="item">The model of the item</param>
    /// <returns>The layout resource id</returns>
    int GetListItemResource(INotifyPropertyChanged viewModel, object item);

    /// <summary>
    /// Creates a binding view holder.
    /// </summary>
    /// <param name="parent">The parent <see cref="Android.Views.ViewGroup"/>.</param>
    /// <param name="viewType">The view type.</param>
    /// <returns>The view holder instance</returns>
    RecyclerView.ViewHolder CreateBindingViewHolder(Android.Views.ViewGroup parent, int viewType);

    /// <summary>
    /// Returns an ActivityPresentation from a Guid
    /// </summary>
    /// <param name="guid">the ActivityPresentation Guid</param>
    ActivityPresentation GetPresentationFromGuid(Guid guid);

    /// <summary>
    /// Returns wheter a presentation is registered.
    /// </summary>
    /// <param name="guid">the ActivityPresentation Guid</param>
    bool CheckPresentationGuid(Guid guid);

    /// <summary>
    /// Gets the layout associated with a ViewModel
    /// </summary>
    /// <param name="viewModel">the ViewModel backing the View</param>
    int GetActivityLayout(IViewModel viewModel);
}
