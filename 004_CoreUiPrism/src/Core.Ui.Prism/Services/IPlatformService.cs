/*
 * Declares synchronous platform hooks for locking orientation, picture-in-picture, toast messages
 * and showing or hiding system UI.
 */
namespace Core.Ui.Prism.Services
{
    public interface IPlatformService
    {
        void AllowLandscape();

        void PreventLandscape();

        bool IsPipModeSupported();

        void EnterPipMode();

        void ShowToast(string msg);

        void ShowSystemUi();

        void HideSystemUi();
    }
}
