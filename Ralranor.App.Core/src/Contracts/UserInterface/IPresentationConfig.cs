/*
 * Contract that exposes a presentation's configuration as a sequence of PresentationOption values.
 */
using Ralranor.App.Core.Architecture;
using System.Collections.Generic;

namespace Ralranor.App.Core.Contracts.UserInterface
{	
    public interface IPresentationConfig
    {
        IEnumerable<PresentationOption> Options { get; }
    }
}
