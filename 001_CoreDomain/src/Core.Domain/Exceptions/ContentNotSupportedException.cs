/*
 * Exception whose only constructor requires a message, which is passed on to Exception.
 */
using System;

namespace Core.Domain.Exceptions
{
    public class ContentNotSupportedException : Exception
    {
        public ContentNotSupportedException(string msg) : base(msg)
        {
        }
    }
}
