/*
 * Internal Prism event carrying one boolean, usable only inside this assembly.
 */
using Prism.Events;

namespace Core.Ui.Prism.Events
{
    internal class LoginEvent : PubSubEvent<bool> { }
}
