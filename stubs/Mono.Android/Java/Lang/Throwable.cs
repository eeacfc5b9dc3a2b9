// Stand-in for Mono.Android: Java.Lang.Throwable, a Java exception that is also a System.Exception.
using System;

namespace Java.Lang
{
    /// <summary>
    /// Unlike Mono.Android's Throwable, this exception has no Java object or Handle behind it.
    /// </summary>
    public class Throwable : Exception
    {
        public Throwable()
        {
        }

        public Throwable(string message) : base(message)
        {
        }

        public Throwable(string message, Throwable cause) : base(message, cause)
        {
        }

        public virtual Throwable Cause => InnerException as Throwable;
    }
}
