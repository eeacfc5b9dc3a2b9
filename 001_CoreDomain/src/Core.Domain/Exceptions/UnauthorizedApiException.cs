/*
 * Exception whose only constructor requires a message, which is passed on to Exception.
 */
using System;

namespace Core.Domain.Exceptions
{
    public class UnauthorizedApiException : Exception
    {
        public UnauthorizedApiException(string msg) : base(msg)
        {
        }
    }
}
