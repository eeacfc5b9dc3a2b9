/*
 * Exception with a required message, plus an IsCasting flag and a ContentId that are assigned
 * after construction.
 */
using System;

namespace Core.Domain.Exceptions
{
    public class PremiumContentException : Exception
    {
        public bool IsCasting { get; set; }

        public string ContentId { get; set; }

        public PremiumContentException(string msg) : base(msg)
        {
        }
    }
}
