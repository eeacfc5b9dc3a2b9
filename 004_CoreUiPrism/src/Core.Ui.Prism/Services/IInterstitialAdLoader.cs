/*
 * Declares loading an ad by unit id, then displaying it with a boolean close callback.
 */
namespace Core.Ui.Prism.Services
{
    public interface IInterstitialAdLoader
    {
        void LoadAd(string adUnitId);

        void DisplayAd(System.Action<bool> onClosed);
    }
}
