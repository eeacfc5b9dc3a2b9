/*
 * Exception that repeats its message string in the read-only Reason property.
 */
using System;

namespace Core.Domain.Exceptions
{
    public class LoginFailedException : Exception
    {
        public string Reason { get; }

        public LoginFailedException(string reason) : base(reason)
        {
            Reason = reason;
        }
    }
}
