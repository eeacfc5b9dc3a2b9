/*
 * Payload-free Prism event that ProgressDialogViewModel listens for to close itself.
 */
using Prism.Events;

namespace Core.Ui.Prism.Events
{
    internal class CloseDialogEvent : PubSubEvent { }
}
