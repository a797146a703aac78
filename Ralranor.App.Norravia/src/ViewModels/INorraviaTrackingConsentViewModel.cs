/*
 * Its Setup hides an inherited one via new, taking an optional async bool callback that defaults
 * to null.
 */
using System;
using System.Threading.Tasks;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Menus;

namespace Ralranor.App.Norravia.ViewModels
{
    public interface INorraviaTrackingConsentViewModel : IMenuViewModel
    {
        new void Setup(Func<bool, Task> onConsentVmFinished = null);
    }
}
