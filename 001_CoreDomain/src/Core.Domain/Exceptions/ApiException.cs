/*
 * Exception that carries an AppErrorCode alongside its message; the code can only be set through
 * the constructor.
 */
using System;

namespace Core.Domain.Exceptions
{
    public class ApiException : Exception
    {
        public AppErrorCode ErrorCode { get; private set; }

        public ApiException(string message, AppErrorCode errorCode) : base(message)
        {
            ErrorCode = errorCode;
        }
    }
}
