/*
 * Contract that gives the window's margin to the bottom as an integer.
 */
using Ralranor.Api.Core.Contracts;

namespace Ralranor.App.Core.Contracts
{
    public interface IWindowPositionHelper
    {
        int GetMarginToBottom();
    }
}
