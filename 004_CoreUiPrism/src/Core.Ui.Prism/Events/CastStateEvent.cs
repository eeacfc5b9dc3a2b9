/*
 * Prism event carrying the cast service's State together with a PlaybackException for failures.
 */
using Prism.Events;
using Core.Ui.Prism.Exceptions;
using Core.Ui.Prism.Services;

namespace Core.Ui.Prism.Events
{
    public class CastStateEvent : PubSubEvent<CastState>
    {
    }

    public class CastState
    {
        public ChromeCastService.State State { get; set; }

        public PlaybackException Error { get; set; }
    }
}
