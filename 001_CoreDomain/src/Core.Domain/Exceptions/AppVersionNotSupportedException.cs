/*
 * Exception with no added members, built only through the default constructor.
 */
using System;

namespace Core.Domain.Exceptions
{
    public class AppVersionNotSupportedException : Exception
    {
    }
}
