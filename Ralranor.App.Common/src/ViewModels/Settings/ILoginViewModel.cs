/*
 * Declares a login screen contract configured by Setup, which takes a required Task-returning
 * success callback and an optional mail address that defaults to null.
 */
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Menus;
using System;
using System.ComponentModel;
using System.Threading.Tasks;

namespace Ralranor.App.Common.ViewModels.Settings
{
    public interface ILoginViewModel : IMenuViewModel, INotifyPropertyChanged, IBackableViewModel
    {
        void Setup(Func<Task> loginSuccessfulAction, string mailAddress = null);
    }
}
