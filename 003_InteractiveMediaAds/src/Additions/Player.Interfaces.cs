// Binding-generator output for the IMA binding: the interfaces of package com.google.ads.interactivemedia.v3.api.player.
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Google.Ads.Interactivemedia.V3.Api.Player {

	[Register ("com/google/ads/interactivemedia/v3/api/player/AdProgressProvider", "", "Com.Google.Ads.Interactivemedia.V3.Api.Player.IAdProgressProviderInvoker")]
	public partial interface IAdProgressProvider : IJavaObject, IJavaPeerable {
		/// <summary>
		/// AdProgress is read-only and returns the VideoProgressUpdate class bound in Classes.cs.
		/// Because IBaseManager extends this interface, managers expose AdProgress as well.
		/// </summary>
		VideoProgressUpdate AdProgress {
			// The connector points at IAdProgressProviderInvoker, which dispatches the getter when
			// Java calls a managed implementation.
			[Register ("getAdProgress", "()Lcom/google/ads/interactivemedia/v3/api/player/VideoProgressUpdate;", "GetGetAdProgressHandler:Com.Google.Ads.Interactivemedia.V3.Api.Player.IAdProgressProviderInvoker, InteractiveMediaAds")] get;
		}
	}

	[Register ("com/google/ads/interactivemedia/v3/api/player/VideoAdPlayer$VideoAdPlayerCallback", "", "Com.Google.Ads.Interactivemedia.V3.Api.Player.IVideoAdPlayerVideoAdPlayerCallbackInvoker")]
	public partial interface IVideoAdPlayerVideoAdPlayerCallback : IJavaObject, IJavaPeerable {
		/// <summary>
		/// OnAdProgress pairs an AdMediaInfo with a VideoProgressUpdate. The handler name encodes
		/// both parameter types from the JNI signature, with '/' and ';' replaced by '_'.
		/// </summary>
		[Register ("onAdProgress", "(Lcom/google/ads/interactivemedia/v3/api/player/AdMediaInfo;Lcom/google/ads/interactivemedia/v3/api/player/VideoProgressUpdate;)V", "GetOnAdProgress_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_Lcom_google_ads_interactivemedia_v3_api_player_VideoProgressUpdate_Handler:Com.Google.Ads.Interactivemedia.V3.Api.Player.IVideoAdPlayerVideoAdPlayerCallbackInvoker, InteractiveMediaAds")]
		void OnAdProgress (AdMediaInfo p0, VideoProgressUpdate p1);

		/// <summary>
		/// Most callbacks take a single AdMediaInfo and return void, so each event is tied to the
		/// ad media item passed in.
		/// </summary>
		[Register ("onBuffering", "(Lcom/google/ads/interactivemedia/v3/api/player/AdMediaInfo;)V", "GetOnBuffering_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_Handler:Com.Google.Ads.Interactivemedia.V3.Api.Player.IVideoAdPlayerVideoAdPlayerCallbackInvoker, InteractiveMediaAds")]
		void OnBuffering (AdMediaInfo p0);

		/// <summary>
		/// OnContentComplete is the only callback with no AdMediaInfo parameter ("()V"), so it is
		/// not tied to any single ad item.
		/// </summary>
		[Register ("onContentComplete", "()V", "GetOnContentCompleteHandler:Com.Google.Ads.Interactivemedia.V3.Api.Player.IVideoAdPlayerVideoAdPlayerCallbackInvoker, InteractiveMediaAds")]
		void OnContentComplete ();

		/// <summary>
		/// OnEnded takes the AdMediaInfo of the item it reports on.
		/// </summary>
		[Register ("onEnded", "(Lcom/google/ads/interactivemedia/v3/api/player/AdMediaInfo;)V", "GetOnEnded_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_Handler:Com.Google.Ads.Interactivemedia.V3.Api.Player.IVideoAdPlayerVideoAdPlayerCallbackInvoker, InteractiveMediaAds")]
		void OnEnded (AdMediaInfo p0);

		/// <summary>
		/// OnError receives only the AdMediaInfo; its signature carries no error object or code.
		/// </summary>
		[Register ("onError", "(Lcom/google/ads/interactivemedia/v3/api/player/AdMediaInfo;)V", "GetOnError_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_Handler:Com.Google.Ads.Interactivemedia.V3.Api.Player.IVideoAdPlayerVideoAdPlayerCallbackInvoker, InteractiveMediaAds")]
		void OnError (AdMediaInfo p0);

		/// <summary>
		/// OnLoaded takes the AdMediaInfo of the item it reports on.
		/// </summary>
		[Register ("onLoaded", "(Lcom/google/ads/interactivemedia/v3/api/player/AdMediaInfo;)V", "GetOnLoaded_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_Handler:Com.Google.Ads.Interactivemedia.V3.Api.Player.IVideoAdPlayerVideoAdPlayerCallbackInvoker, InteractiveMediaAds")]
		void OnLoaded (AdMediaInfo p0);

		/// <summary>
		/// OnPause takes the AdMediaInfo of the item it reports on.
		/// </summary>
		[Register ("onPause", "(Lcom/google/ads/interactivemedia/v3/api/player/AdMediaInfo;)V", "GetOnPause_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_Handler:Com.Google.Ads.Interactivemedia.V3.Api.Player.IVideoAdPlayerVideoAdPlayerCallbackInvoker, InteractiveMediaAds")]
		void OnPause (AdMediaInfo p0);

		/// <summary>
		/// OnPlay takes the AdMediaInfo of the item it reports on.
		/// </summary>
		[Register ("onPlay", "(Lcom/google/ads/interactivemedia/v3/api/player/AdMediaInfo;)V", "GetOnPlay_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_Handler:Com.Google.Ads.Interactivemedia.V3.Api.Player.IVideoAdPlayerVideoAdPlayerCallbackInvoker, InteractiveMediaAds")]
		void OnPlay (AdMediaInfo p0);

		/// <summary>
		/// OnResume takes the AdMediaInfo of the item it reports on.
		/// </summary>
		[Register ("onResume", "(Lcom/google/ads/interactivemedia/v3/api/player/AdMediaInfo;)V", "GetOnResume_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_Handler:Com.Google.Ads.Interactivemedia.V3.Api.Player.IVideoAdPlayerVideoAdPlayerCallbackInvoker, InteractiveMediaAds")]
		void OnResume (AdMediaInfo p0);

		/// <summary>
		/// OnVolumeChanged adds a primitive int after the AdMediaInfo, shown as "I" in the
		/// signature. That is why its handler name ends "_AdMediaInfo_IHandler".
		/// </summary>
		[Register ("onVolumeChanged", "(Lcom/google/ads/interactivemedia/v3/api/player/AdMediaInfo;I)V", "GetOnVolumeChanged_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_IHandler:Com.Google.Ads.Interactivemedia.V3.Api.Player.IVideoAdPlayerVideoAdPlayerCallbackInvoker, InteractiveMediaAds")]
		void OnVolumeChanged (AdMediaInfo p0, int p1);
	}

	[Register ("com/google/ads/interactivemedia/v3/api/player/VideoAdPlayer", "", "Com.Google.Ads.Interactivemedia.V3.Api.Player.IVideoAdPlayerInvoker")]
	public partial interface IVideoAdPlayer : IJavaObject, IJavaPeerable {
	}

	[Register ("com/google/ads/interactivemedia/v3/api/player/VideoStreamPlayer", "", "Com.Google.Ads.Interactivemedia.V3.Api.Player.IVideoStreamPlayerInvoker")]
	public partial interface IVideoStreamPlayer : IJavaObject, IJavaPeerable {
	}
}
