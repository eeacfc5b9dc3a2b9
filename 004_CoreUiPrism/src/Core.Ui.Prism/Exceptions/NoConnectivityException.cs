/*
 * Parameterless exception type that carries no message, inner exception or extra fields.
 */
using System;

namespace Core.Ui.Prism.Exceptions
{
    public class NoConnectivityException : Exception
    {
        public NoConnectivityException()
        {
        }
    }
}
