/*
 * Prism event whose payload is a single string message.
 */
using Prism.Events;

namespace Core.Ui.Prism.Events
{
    public class CastMessageEvent : PubSubEvent<string>
    {
    }
}
