/*
 * Carries one CiboError to failure handlers; a null error is stored as is.
 */
using System;

namespace Ralranor.App.PeldaVia.Models.EventArguments
{
    public class CiboErrorArgs : EventArgs
    {
        public CiboErrorArgs(CiboError error)
        {
            Error = error;
        }

        public CiboError Error { get; }

    }
}
