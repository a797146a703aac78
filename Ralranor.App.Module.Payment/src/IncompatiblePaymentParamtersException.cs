/*
 * Parameterless exception type that carries only the base Exception defaults.
 */
using System;

namespace Ralranor.App.Module.Payment
{
    public class IncompatiblePaymentParamtersException : Exception
    {
        public IncompatiblePaymentParamtersException()
        {
        }
    }
}
