/*
 * Menu view model with two Setup overloads: one parameterless, one taking names, an optional birth
 * date and an async success callback.
 */
using System;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Menus;

namespace Ralranor.App.Norravia.ViewModels
{
    public interface INorraviaRegistrationFollowUpViewModel : IMenuViewModel
    {
        void Setup();
        void Setup(string firstName, string lastName, DateTime? birthDate, Func<System.Threading.Tasks.Task> registrationSuccessfullAction);
    }
}
