/*
 * Declares an asynchronous contract for finding cast devices, connecting to one by name and app
 * id, then controlling media playback there, with read-only connection and content state.
 */
using System.Threading.Tasks;
using Prism.Navigation;

namespace Core.Ui.Prism.Services
{
    public interface IChromeCastService
    {
        Task Discover();

        string[] GetDevices();

        Task Connect(string deviceName, string appId);

        Task Sync();

        Task Play(string mediaUrl, string contentType, string title, string imgSrc);

        Task Seek(double seconds);

        Task Pause();

        Task Resume();

        Task Stop();

        /// <summary>
        /// Unlike the playback calls, this one is synchronous and returns no task to await.
        /// </summary>
        void ShowMessage(string msg);

        bool IsConnected { get; }

        string DeviceName { get; }

        string ContentTitle { get; }
    }
}
