/*
 * Declares a streaming player started from URL, MIME type, user agent and title, with playback
 * control and settable command callbacks for errors and state changes.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace Core.Ui.Prism.Services
{
    public interface IStreamingPlayer
    {
        void StartMedia(string mediaUrl, string mimeType, string ua, string title);

        void Play();

        void Pause();

        void Stop();

        ICommand OnError { get; set; }

        ICommand OnPlayerStateChanged { get; set; }
    }
}
