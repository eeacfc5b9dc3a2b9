/*
 * Exception whose only constructor requires a message, which is passed on to Exception.
 */
using System;

namespace Core.Domain.Exceptions
{
    public class RefreshTokenException : Exception
    {
        public RefreshTokenException(string msg) : base(msg)
        {
        }
    }
}
