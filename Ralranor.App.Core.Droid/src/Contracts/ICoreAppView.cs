namespace Ralranor.App.Core.Droid.Contracts;

using Core.Architecture;

/// <summary>
/// An interface that allows to set the CoreApp object on significant 
/// Android platform objects/views that do not have other ways of 
/// receiving it once constructed.
/// </summary>
public interface ICoreAppView
{
   /// <summary>
   /// Set by adapters right after inflation, before bindings are created.
   /// </summary>
   ICoreApp CoreApp { get; set; }

}
