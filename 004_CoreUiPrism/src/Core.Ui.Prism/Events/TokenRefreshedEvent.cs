/*
 * Another internal Prism event whose only payload is a single boolean.
 */
using Prism.Events;

namespace Core.Ui.Prism.Events
{
    internal class TokenRefreshedEvent : PubSubEvent<bool> { }
}
