/*
 * Keeps at most one interstitial ad. LoadAd builds and requests a new ad only if there is none or
 * the last one was shown. DisplayAd shows a loaded, unshown ad one time; in any other case it
 * reports false at once.
 */
using System;
using Android.Gms.Ads;
using Core.Ui.Prism.Services;
using Xamarin.Essentials;

namespace Droid.TV.Advertising
{
	public class AdmobInterstitialLoader : IInterstitialAdLoader
	{
		private InterstitialAd _ad;
		private bool _shown;

		public void LoadAd(string adUnitId)
		{
			if (_ad == null || _shown)
			{
				_shown = false;
				_ad = new InterstitialAd(Platform.CurrentActivity)
				{
					AdUnitId = adUnitId
				};
				_ad.LoadAd(new AdRequest.Builder().Build());
			}
		}

		public void DisplayAd(Action<bool> onCompleted)
		{
			if (_ad == null)
			{
				onCompleted?.Invoke(false);
			}
			else
			{
				if (_ad.IsLoaded && !_shown)
				{
					_ad.AdListener = new AdmobAdListener(onCompleted,
						AdmobAdListener.AdmobAdType.Interstitial);
					// Marking the ad as shown before Show means the next LoadAd replaces it
					// instead of keeping a used ad.
					_shown = true;
					_ad.Show();
				}
				else
				{
					onCompleted?.Invoke(false);
				}
			}
		}
	}
}
