/*
 * Playback exception that keeps its constructor message as read-only InternalError, while
 * DisplayError, ErrorCode and AutoRecover stay settable after construction.
 */
using System;

namespace Core.Ui.Prism.Exceptions
{
    public class PlaybackException : Exception
    {
        public PlaybackException(string msg, Exception innerException, bool recovering = false) : base(msg, innerException)
        {
            InternalError = msg;
            AutoRecover = recovering;
        }

        public string DisplayError { get; set; }

        public string InternalError { get; }

        public string ErrorCode { get; set; }

        public bool AutoRecover { get; set; }
    }
}
