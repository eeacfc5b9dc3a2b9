/*
 * Turns ad events into one boolean callback. A load reports true. A failed load reports false for
 * native and banner ads only. A closed ad reports false for interstitials only.
 */
using System;
using Android.Gms.Ads;

namespace Droid.TV.Advertising
{
	public class AdmobAdListener : AdListener
	{
		private readonly AdmobAdType _type;
		private readonly Action<bool> _onComplete;

		public enum AdmobAdType { Native, Banner, Interstitial }

		public AdmobAdListener(Action<bool> onComplete, AdmobAdType type)
		{
			_onComplete = onComplete;
			_type = type;
		}

		public override void OnAdLoaded()
		{
			_onComplete?.Invoke(true);
		}

		/// <summary>
		/// Interstitial load failures are not reported here.
		/// </summary>
		public override void OnAdFailedToLoad(int errorCode)
		{
			if (_type != AdmobAdType.Interstitial)
			{
				_onComplete?.Invoke(false);
			}

		}

		public override void OnAdClosed()
		{
			if (_type == AdmobAdType.Interstitial)
			{
				_onComplete?.Invoke(false);
			}
		}
	}
}
