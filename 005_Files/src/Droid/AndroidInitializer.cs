/*
 * Registers the Android platform service, interstitial ad loader and streaming player as container
 * singletons for the App this initializer is passed to.
 */
using Core.Ui.Prism.Services;
using Droid.Services;
using Droid.TV.Advertising;
using Prism;
using Prism.Ioc;

namespace Droid.TV
{
    public class AndroidInitializer : IPlatformInitializer
    {
        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterSingleton<IPlatformService, PlatformServiceAndroidPhone>();
            containerRegistry.RegisterSingleton<IInterstitialAdLoader, AdmobInterstitialLoader>();
            containerRegistry.RegisterSingleton<IStreamingPlayer, ExoStreamingPlayer>();
        }
    }
}
