// Binding-generator output for the IMA binding: the interfaces of package com.google.ads.interactivemedia.v3.api.
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Com.Google.Ads.Interactivemedia.V3.Api {

	[Register ("com/google/ads/interactivemedia/v3/api/StreamRequest", "", "Com.Google.Ads.Interactivemedia.V3.Api.IStreamRequestInvoker")]
	public partial interface IStreamRequest : IJavaObject, IJavaPeerable {
		/// <summary>
		/// AdTagParameters bridges the Java getAdTagParameters/setAdTagParameters pair to a
		/// string-to-string IDictionary. The JNI signature "()Ljava/util/Map;" means the getter
		/// takes no arguments and returns a Map. "(Ljava/util/Map;)V" means the setter takes one
		/// Map and returns nothing. The third string in each attribute is a connector: it names a
		/// static handler method plus the invoker type and assembly. The runtime uses that handler
		/// when Java calls into a managed implementation.
		/// </summary>
		IDictionary<string, string> AdTagParameters {
			[Register ("getAdTagParameters", "()Ljava/util/Map;", "GetGetAdTagParametersHandler:Com.Google.Ads.Interactivemedia.V3.Api.IStreamRequestInvoker, InteractiveMediaAds")] get;
			[Register ("setAdTagParameters", "(Ljava/util/Map;)V", "GetSetAdTagParameters_Ljava_util_Map_Handler:Com.Google.Ads.Interactivemedia.V3.Api.IStreamRequestInvoker, InteractiveMediaAds")] set;
		}

		/// <summary>
		/// ApiKey has only a getter, so it is read-only from C#. AssetKey, ContentSourceId,
		/// ForcedExperimentId and VideoId below are read-only in the same way.
		/// </summary>
		string ApiKey {
			[Register ("getApiKey", "()Ljava/lang/String;", "GetGetApiKeyHandler:Com.Google.Ads.Interactivemedia.V3.Api.IStreamRequestInvoker, InteractiveMediaAds")] get;
		}

		/// <summary>
		/// AssetKey comes back as a Java String reference, so the C# string it becomes may be null.
		/// </summary>
		string AssetKey {
			[Register ("getAssetKey", "()Ljava/lang/String;", "GetGetAssetKeyHandler:Com.Google.Ads.Interactivemedia.V3.Api.IStreamRequestInvoker, InteractiveMediaAds")] get;
		}

		/// <summary>
		/// AuthToken is read and write. Its getter returns one String ("()Ljava/lang/String;") and
		/// its setter takes one String and returns nothing ("(Ljava/lang/String;)V").
		/// </summary>
		string AuthToken {
			[Register ("getAuthToken", "()Ljava/lang/String;", "GetGetAuthTokenHandler:Com.Google.Ads.Interactivemedia.V3.Api.IStreamRequestInvoker, InteractiveMediaAds")] get;
			[Register ("setAuthToken", "(Ljava/lang/String;)V", "GetSetAuthToken_Ljava_lang_String_Handler:Com.Google.Ads.Interactivemedia.V3.Api.IStreamRequestInvoker, InteractiveMediaAds")] set;
		}

		/// <summary>
		/// ContentSourceId is read-only, like ApiKey.
		/// </summary>
		string ContentSourceId {
			[Register ("getContentSourceId", "()Ljava/lang/String;", "GetGetContentSourceIdHandler:Com.Google.Ads.Interactivemedia.V3.Api.IStreamRequestInvoker, InteractiveMediaAds")] get;
		}

		/// <summary>
		/// ContentUrl is read and write, with the same String-in/String-out signature pair as
		/// AuthToken.
		/// </summary>
		string ContentUrl {
			[Register ("getContentUrl", "()Ljava/lang/String;", "GetGetContentUrlHandler:Com.Google.Ads.Interactivemedia.V3.Api.IStreamRequestInvoker, InteractiveMediaAds")] get;
			[Register ("setContentUrl", "(Ljava/lang/String;)V", "GetSetContentUrl_Ljava_lang_String_Handler:Com.Google.Ads.Interactivemedia.V3.Api.IStreamRequestInvoker, InteractiveMediaAds")] set;
		}

		/// <summary>
		/// ForcedExperimentId is typed as the boxed Java.Lang.Integer, not int, because the Java
		/// getter returns java.lang.Integer. That is an object reference that may be null, which a
		/// C# int cannot hold. There is no setter; the value is written through the
		/// ForceExperimentId method further down.
		/// </summary>
		Java.Lang.Integer ForcedExperimentId {
			[Register ("getForcedExperimentId", "()Ljava/lang/Integer;", "GetGetForcedExperimentIdHandler:Com.Google.Ads.Interactivemedia.V3.Api.IStreamRequestInvoker, InteractiveMediaAds")] get;
		}

		/// <summary>
		/// Format uses StreamRequestStreamFormat, the Java enum class bound in Classes.cs. Its
		/// static Dash and Hls properties supply the constants to pass to the setter. The "$" in
		/// "StreamRequest$StreamFormat" marks StreamFormat as a class nested inside StreamRequest.
		/// </summary>
		StreamRequestStreamFormat Format {
			[Register ("getFormat", "()Lcom/google/ads/interactivemedia/v3/api/StreamRequest$StreamFormat;", "GetGetFormatHandler:Com.Google.Ads.Interactivemedia.V3.Api.IStreamRequestInvoker, InteractiveMediaAds")] get;
			[Register ("setFormat", "(Lcom/google/ads/interactivemedia/v3/api/StreamRequest$StreamFormat;)V", "GetSetFormat_Lcom_google_ads_interactivemedia_v3_api_StreamRequest_StreamFormat_Handler:Com.Google.Ads.Interactivemedia.V3.Api.IStreamRequestInvoker, InteractiveMediaAds")] set;
		}

		/// <summary>
		/// ManifestSuffix is read and write, with a String signature on both accessors.
		/// </summary>
		string ManifestSuffix {
			[Register ("getManifestSuffix", "()Ljava/lang/String;", "GetGetManifestSuffixHandler:Com.Google.Ads.Interactivemedia.V3.Api.IStreamRequestInvoker, InteractiveMediaAds")] get;
			[Register ("setManifestSuffix", "(Ljava/lang/String;)V", "GetSetManifestSuffix_Ljava_lang_String_Handler:Com.Google.Ads.Interactivemedia.V3.Api.IStreamRequestInvoker, InteractiveMediaAds")] set;
		}

		/// <summary>
		/// StreamActivityMonitorId is read and write, with a String signature on both accessors.
		/// </summary>
		string StreamActivityMonitorId {
			[Register ("getStreamActivityMonitorId", "()Ljava/lang/String;", "GetGetStreamActivityMonitorIdHandler:Com.Google.Ads.Interactivemedia.V3.Api.IStreamRequestInvoker, InteractiveMediaAds")] get;
			[Register ("setStreamActivityMonitorId", "(Ljava/lang/String;)V", "GetSetStreamActivityMonitorId_Ljava_lang_String_Handler:Com.Google.Ads.Interactivemedia.V3.Api.IStreamRequestInvoker, InteractiveMediaAds")] set;
		}

		/// <summary>
		/// The property is Java.Lang.Boolean rather than bool because the signature uses the boxed
		/// java.lang.Boolean. A null value therefore stays distinct from true and false.
		/// </summary>
		Java.Lang.Boolean UseQAStreamBaseUrl {
			[Register ("getUseQAStreamBaseUrl", "()Ljava/lang/Boolean;", "GetGetUseQAStreamBaseUrlHandler:Com.Google.Ads.Interactivemedia.V3.Api.IStreamRequestInvoker, InteractiveMediaAds")] get;
			[Register ("setUseQAStreamBaseUrl", "(Ljava/lang/Boolean;)V", "GetSetUseQAStreamBaseUrl_Ljava_lang_Boolean_Handler:Com.Google.Ads.Interactivemedia.V3.Api.IStreamRequestInvoker, InteractiveMediaAds")] set;
		}

		/// <summary>
		/// UserRequestContext maps java.lang.Object. Because the property type is Java.Lang.Object,
		/// only Java-backed objects can be assigned from C#.
		/// </summary>
		Java.Lang.Object UserRequestContext {
			[Register ("getUserRequestContext", "()Ljava/lang/Object;", "GetGetUserRequestContextHandler:Com.Google.Ads.Interactivemedia.V3.Api.IStreamRequestInvoker, InteractiveMediaAds")] get;
			[Register ("setUserRequestContext", "(Ljava/lang/Object;)V", "GetSetUserRequestContext_Ljava_lang_Object_Handler:Com.Google.Ads.Interactivemedia.V3.Api.IStreamRequestInvoker, InteractiveMediaAds")] set;
		}

		/// <summary>
		/// VideoId is read-only, like ApiKey.
		/// </summary>
		string VideoId {
			[Register ("getVideoId", "()Ljava/lang/String;", "GetGetVideoIdHandler:Com.Google.Ads.Interactivemedia.V3.Api.IStreamRequestInvoker, InteractiveMediaAds")] get;
		}

		/// <summary>
		/// ForceExperimentId is bound as a method, not as a setter for ForcedExperimentId, because
		/// its Java name has no "set" prefix. It takes a boxed Integer ("(Ljava/lang/Integer;)V"),
		/// so a null argument is expressible.
		/// </summary>
		[Register ("forceExperimentId", "(Ljava/lang/Integer;)V", "GetForceExperimentId_Ljava_lang_Integer_Handler:Com.Google.Ads.Interactivemedia.V3.Api.IStreamRequestInvoker, InteractiveMediaAds")]
		void ForceExperimentId (Java.Lang.Integer p0);
	}

	[Register ("com/google/ads/interactivemedia/v3/api/StreamDisplayContainer", "", "Com.Google.Ads.Interactivemedia.V3.Api.IStreamDisplayContainerInvoker")]
	public partial interface IStreamDisplayContainer : IJavaObject, IJavaPeerable {
		/// <summary>
		/// A Java object returned by the getter is wrapped as Player.IVideoStreamPlayer through
		/// IVideoStreamPlayerInvoker, the invoker named in that interface's Register attribute.
		/// That invoker checks the object's Java class before wrapping it.
		/// </summary>
		Player.IVideoStreamPlayer VideoStreamPlayer {
			[Register ("getVideoStreamPlayer", "()Lcom/google/ads/interactivemedia/v3/api/player/VideoStreamPlayer;", "GetGetVideoStreamPlayerHandler:Com.Google.Ads.Interactivemedia.V3.Api.IStreamDisplayContainerInvoker, InteractiveMediaAds")] get;
			[Register ("setVideoStreamPlayer", "(Lcom/google/ads/interactivemedia/v3/api/player/VideoStreamPlayer;)V", "GetSetVideoStreamPlayer_Lcom_google_ads_interactivemedia_v3_api_player_VideoStreamPlayer_Handler:Com.Google.Ads.Interactivemedia.V3.Api.IStreamDisplayContainerInvoker, InteractiveMediaAds")] set;
		}

		/// <summary>
		/// AdContainer is an Android ViewGroup with both a getter and a setter.
		/// </summary>
		Android.Views.ViewGroup AdContainer {
			[Register ("getAdContainer", "()Landroid/view/ViewGroup;", "GetGetAdContainerHandler:Com.Google.Ads.Interactivemedia.V3.Api.IStreamDisplayContainerInvoker, InteractiveMediaAds")] get;
			[Register ("setAdContainer", "(Landroid/view/ViewGroup;)V", "GetSetAdContainer_Landroid_view_ViewGroup_Handler:Com.Google.Ads.Interactivemedia.V3.Api.IStreamDisplayContainerInvoker, InteractiveMediaAds")] set;
		}

		/// <summary>
		/// CompanionSlots maps a raw java.util.Collection to ICollection&lt;ICompanionAdSlot&gt;.
		/// The JNI signature carries no element type, so the ICompanionAdSlot element type exists
		/// only on the C# side.
		/// </summary>
		ICollection<ICompanionAdSlot> CompanionSlots {
			[Register ("getCompanionSlots", "()Ljava/util/Collection;", "GetGetCompanionSlotsHandler:Com.Google.Ads.Interactivemedia.V3.Api.IStreamDisplayContainerInvoker, InteractiveMediaAds")] get;
			[Register ("setCompanionSlots", "(Ljava/util/Collection;)V", "GetSetCompanionSlots_Ljava_util_Collection_Handler:Com.Google.Ads.Interactivemedia.V3.Api.IStreamDisplayContainerInvoker, InteractiveMediaAds")] set;
		}

		/// <summary>
		/// This Destroy belongs to IStreamDisplayContainer, and its connector points at
		/// IStreamDisplayContainerInvoker. IBaseManager.Destroy below has the same Java name and
		/// signature but binds to IBaseManagerInvoker.
		/// </summary>
		[Register ("destroy", "()V", "GetDestroyHandler:Com.Google.Ads.Interactivemedia.V3.Api.IStreamDisplayContainerInvoker, InteractiveMediaAds")]
		void Destroy ();

		/// <summary>
		/// RegisterFriendlyObstruction adds one IFriendlyObstruction at a time. This interface has
		/// no per-item unregister; UnregisterAllFriendlyObstructions is its only counterpart.
		/// </summary>
		[Register ("registerFriendlyObstruction", "(Lcom/google/ads/interactivemedia/v3/api/FriendlyObstruction;)V", "GetRegisterFriendlyObstruction_Lcom_google_ads_interactivemedia_v3_api_FriendlyObstruction_Handler:Com.Google.Ads.Interactivemedia.V3.Api.IStreamDisplayContainerInvoker, InteractiveMediaAds")]
		void RegisterFriendlyObstruction (IFriendlyObstruction p0);

		/// <summary>
		/// RegisterVideoControlsOverlay accepts any Android View. Its counterpart is
		/// UnregisterAllVideoControlsOverlays, which takes no arguments.
		/// </summary>
		[Register ("registerVideoControlsOverlay", "(Landroid/view/View;)V", "GetRegisterVideoControlsOverlay_Landroid_view_View_Handler:Com.Google.Ads.Interactivemedia.V3.Api.IStreamDisplayContainerInvoker, InteractiveMediaAds")]
		void RegisterVideoControlsOverlay (Android.Views.View p0);

		/// <summary>
		/// This call takes no arguments ("()V"), so it cannot pick which obstruction to remove.
		/// </summary>
		[Register ("unregisterAllFriendlyObstructions", "()V", "GetUnregisterAllFriendlyObstructionsHandler:Com.Google.Ads.Interactivemedia.V3.Api.IStreamDisplayContainerInvoker, InteractiveMediaAds")]
		void UnregisterAllFriendlyObstructions ();

		/// <summary>
		/// This call takes no arguments ("()V"), so it cannot pick which overlay to remove.
		/// </summary>
		[Register ("unregisterAllVideoControlsOverlays", "()V", "GetUnregisterAllVideoControlsOverlaysHandler:Com.Google.Ads.Interactivemedia.V3.Api.IStreamDisplayContainerInvoker, InteractiveMediaAds")]
		void UnregisterAllVideoControlsOverlays ();
	}

	[Register ("com/google/ads/interactivemedia/v3/api/BaseManager", "", "Com.Google.Ads.Interactivemedia.V3.Api.IBaseManagerInvoker")]
	public partial interface IBaseManager : Player.IAdProgressProvider, IJavaObject, IJavaPeerable {
		/// <summary>
		/// IBaseManager extends Player.IAdProgressProvider, so every implementer also carries the
		/// AdProgress getter in addition to this AdProgressInfo getter.
		/// </summary>
		IAdProgressInfo AdProgressInfo {
			[Register ("getAdProgressInfo", "()Lcom/google/ads/interactivemedia/v3/api/AdProgressInfo;", "GetGetAdProgressInfoHandler:Com.Google.Ads.Interactivemedia.V3.Api.IBaseManagerInvoker, InteractiveMediaAds")] get;
		}

		/// <summary>
		/// CurrentAd is read-only and returns an IAd, which is a Java object reference and may be
		/// null.
		/// </summary>
		IAd CurrentAd {
			[Register ("getCurrentAd", "()Lcom/google/ads/interactivemedia/v3/api/Ad;", "GetGetCurrentAdHandler:Com.Google.Ads.Interactivemedia.V3.Api.IBaseManagerInvoker, InteractiveMediaAds")] get;
		}

		/// <summary>
		/// [Obsolete] makes the C# compiler warn at each use of IsCustomPlaybackUsed. The getter
		/// maps isCustomPlaybackUsed with signature "()Z", a primitive boolean that cannot be null.
		/// </summary>
		[Obsolete]
		bool IsCustomPlaybackUsed {
			[Register ("isCustomPlaybackUsed", "()Z", "GetIsCustomPlaybackUsedHandler:Com.Google.Ads.Interactivemedia.V3.Api.IBaseManagerInvoker, InteractiveMediaAds")] get;
		}

		/// <summary>
		/// Listener registration comes in add/remove pairs: AddAdErrorListener with
		/// RemoveAdErrorListener, and AddAdEventListener with RemoveAdEventListener. Each takes the
		/// matching listener interface from the Api namespace.
		/// </summary>
		[Register ("addAdErrorListener", "(Lcom/google/ads/interactivemedia/v3/api/AdErrorEvent$AdErrorListener;)V", "GetAddAdErrorListener_Lcom_google_ads_interactivemedia_v3_api_AdErrorEvent_AdErrorListener_Handler:Com.Google.Ads.Interactivemedia.V3.Api.IBaseManagerInvoker, InteractiveMediaAds")]
		void AddAdErrorListener (IAdErrorEventAdErrorListener p0);

		/// <summary>
		/// AddAdEventListener takes an IAdEventAdEventListener, the binding of the nested Java type
		/// AdEvent$AdEventListener.
		/// </summary>
		[Register ("addAdEventListener", "(Lcom/google/ads/interactivemedia/v3/api/AdEvent$AdEventListener;)V", "GetAddAdEventListener_Lcom_google_ads_interactivemedia_v3_api_AdEvent_AdEventListener_Handler:Com.Google.Ads.Interactivemedia.V3.Api.IBaseManagerInvoker, InteractiveMediaAds")]
		void AddAdEventListener (IAdEventAdEventListener p0);

		/// <summary>
		/// Because IStreamManager extends IBaseManager, this Destroy is also the one stream
		/// managers expose.
		/// </summary>
		[Register ("destroy", "()V", "GetDestroyHandler:Com.Google.Ads.Interactivemedia.V3.Api.IBaseManagerInvoker, InteractiveMediaAds")]
		void Destroy ();

		/// <summary>
		/// Init has two Java overloads that differ only in their JNI signatures: "()V" and one
		/// taking AdsRenderingSettings. The distinct connector names GetInitHandler and
		/// GetInit_..._AdsRenderingSettings_Handler keep each overload bound to its own handler.
		/// </summary>
		[Register ("init", "()V", "GetInitHandler:Com.Google.Ads.Interactivemedia.V3.Api.IBaseManagerInvoker, InteractiveMediaAds")]
		void Init ();

		/// <summary>
		/// This overload passes an IAdsRenderingSettings to the Java init method.
		/// </summary>
		[Register ("init", "(Lcom/google/ads/interactivemedia/v3/api/AdsRenderingSettings;)V", "GetInit_Lcom_google_ads_interactivemedia_v3_api_AdsRenderingSettings_Handler:Com.Google.Ads.Interactivemedia.V3.Api.IBaseManagerInvoker, InteractiveMediaAds")]
		void Init (IAdsRenderingSettings p0);

		/// <summary>
		/// RemoveAdErrorListener takes the same listener type as AddAdErrorListener.
		/// </summary>
		[Register ("removeAdErrorListener", "(Lcom/google/ads/interactivemedia/v3/api/AdErrorEvent$AdErrorListener;)V", "GetRemoveAdErrorListener_Lcom_google_ads_interactivemedia_v3_api_AdErrorEvent_AdErrorListener_Handler:Com.Google.Ads.Interactivemedia.V3.Api.IBaseManagerInvoker, InteractiveMediaAds")]
		void RemoveAdErrorListener (IAdErrorEventAdErrorListener p0);

		/// <summary>
		/// RemoveAdEventListener takes the same listener type as AddAdEventListener.
		/// </summary>
		[Register ("removeAdEventListener", "(Lcom/google/ads/interactivemedia/v3/api/AdEvent$AdEventListener;)V", "GetRemoveAdEventListener_Lcom_google_ads_interactivemedia_v3_api_AdEvent_AdEventListener_Handler:Com.Google.Ads.Interactivemedia.V3.Api.IBaseManagerInvoker, InteractiveMediaAds")]
		void RemoveAdEventListener (IAdEventAdEventListener p0);
	}

	[Register ("com/google/ads/interactivemedia/v3/api/StreamManager", "", "Com.Google.Ads.Interactivemedia.V3.Api.IStreamManagerInvoker")]
	public partial interface IStreamManager : IBaseManager, IJavaObject, IJavaPeerable {
		/// <summary>
		/// CuePoints is read-only and maps a raw java.util.List to IList&lt;ICuePoint&gt;. As with
		/// CompanionSlots, the element type is stated only on the C# side.
		/// </summary>
		IList<ICuePoint> CuePoints {
			[Register ("getCuePoints", "()Ljava/util/List;", "GetGetCuePointsHandler:Com.Google.Ads.Interactivemedia.V3.Api.IStreamManagerInvoker, InteractiveMediaAds")] get;
		}

		/// <summary>
		/// StreamId is read-only and comes back as a Java String, which may be null.
		/// </summary>
		string StreamId {
			[Register ("getStreamId", "()Ljava/lang/String;", "GetGetStreamIdHandler:Com.Google.Ads.Interactivemedia.V3.Api.IStreamManagerInvoker, InteractiveMediaAds")] get;
		}

		/// <summary>
		/// GetContentTimeForStreamTime and GetStreamTimeForContentTime are paired by name as
		/// opposite conversions. Both take and return a primitive double ("(D)D"), so neither
		/// result can be null.
		/// </summary>
		[Register ("getContentTimeForStreamTime", "(D)D", "GetGetContentTimeForStreamTime_DHandler:Com.Google.Ads.Interactivemedia.V3.Api.IStreamManagerInvoker, InteractiveMediaAds")]
		double GetContentTimeForStreamTime (double p0);

		/// <summary>
		/// GetPreviousCuePointForStreamTime takes a double time and returns an ICuePoint. The
		/// result is a Java object reference, so it may be null.
		/// </summary>
		[Register ("getPreviousCuePointForStreamTime", "(D)Lcom/google/ads/interactivemedia/v3/api/CuePoint;", "GetGetPreviousCuePointForStreamTime_DHandler:Com.Google.Ads.Interactivemedia.V3.Api.IStreamManagerInvoker, InteractiveMediaAds")]
		ICuePoint GetPreviousCuePointForStreamTime (double p0);

		/// <summary>
		/// This is the reverse of GetContentTimeForStreamTime, with the same "(D)D" signature.
		/// </summary>
		[Register ("getStreamTimeForContentTime", "(D)D", "GetGetStreamTimeForContentTime_DHandler:Com.Google.Ads.Interactivemedia.V3.Api.IStreamManagerInvoker, InteractiveMediaAds")]
		double GetStreamTimeForContentTime (double p0);

		/// <summary>
		/// ReplaceAdTagParameters uses the same IDictionary-to-java.util.Map mapping as
		/// IStreamRequest.AdTagParameters. Here it is a method on the manager, not a request
		/// property.
		/// </summary>
		[Register ("replaceAdTagParameters", "(Ljava/util/Map;)V", "GetReplaceAdTagParameters_Ljava_util_Map_Handler:Com.Google.Ads.Interactivemedia.V3.Api.IStreamManagerInvoker, InteractiveMediaAds")]
		void ReplaceAdTagParameters (IDictionary<string, string> p0);
	}

	[Register ("com/google/ads/interactivemedia/v3/api/CompanionAd", "", "Com.Google.Ads.Interactivemedia.V3.Api.ICompanionAdInvoker")]
	public partial interface ICompanionAd : IJavaObject, IJavaPeerable {
		/// <summary>
		/// All CompanionAd members are read-only. ApiFramework and ResourceValue are Strings and
		/// may be null.
		/// </summary>
		string ApiFramework {
			[Register ("getApiFramework", "()Ljava/lang/String;", "GetGetApiFrameworkHandler:Com.Google.Ads.Interactivemedia.V3.Api.ICompanionAdInvoker, InteractiveMediaAds")] get;
		}

		/// <summary>
		/// Height maps "()I", a primitive int, so unlike the String members it never comes back
		/// null.
		/// </summary>
		int Height {
			[Register ("getHeight", "()I", "GetGetHeightHandler:Com.Google.Ads.Interactivemedia.V3.Api.ICompanionAdInvoker, InteractiveMediaAds")] get;
		}

		string ResourceValue {
			[Register ("getResourceValue", "()Ljava/lang/String;", "GetGetResourceValueHandler:Com.Google.Ads.Interactivemedia.V3.Api.ICompanionAdInvoker, InteractiveMediaAds")] get;
		}

		/// <summary>
		/// Width is a primitive int like Height.
		/// </summary>
		int Width {
			[Register ("getWidth", "()I", "GetGetWidthHandler:Com.Google.Ads.Interactivemedia.V3.Api.ICompanionAdInvoker, InteractiveMediaAds")] get;
		}
	}

	[Register ("com/google/ads/interactivemedia/v3/api/Ad", "", "Com.Google.Ads.Interactivemedia.V3.Api.IAdInvoker")]
	public partial interface IAd : IJavaObject, IJavaPeerable {
	}

	[Register ("com/google/ads/interactivemedia/v3/api/AdDisplayContainer", "", "Com.Google.Ads.Interactivemedia.V3.Api.IAdDisplayContainerInvoker")]
	public partial interface IAdDisplayContainer : IJavaObject, IJavaPeerable {
	}

	[Register ("com/google/ads/interactivemedia/v3/api/AdErrorEvent$AdErrorListener", "", "Com.Google.Ads.Interactivemedia.V3.Api.IAdErrorEventAdErrorListenerInvoker")]
	public partial interface IAdErrorEventAdErrorListener : IJavaObject, IJavaPeerable {
	}

	[Register ("com/google/ads/interactivemedia/v3/api/AdEvent$AdEventListener", "", "Com.Google.Ads.Interactivemedia.V3.Api.IAdEventAdEventListenerInvoker")]
	public partial interface IAdEventAdEventListener : IJavaObject, IJavaPeerable {
	}

	[Register ("com/google/ads/interactivemedia/v3/api/AdProgressInfo", "", "Com.Google.Ads.Interactivemedia.V3.Api.IAdProgressInfoInvoker")]
	public partial interface IAdProgressInfo : IJavaObject, IJavaPeerable {
	}

	[Register ("com/google/ads/interactivemedia/v3/api/AdsLoader", "", "Com.Google.Ads.Interactivemedia.V3.Api.IAdsLoaderInvoker")]
	public partial interface IAdsLoader : IJavaObject, IJavaPeerable {
	}

	[Register ("com/google/ads/interactivemedia/v3/api/AdsRenderingSettings", "", "Com.Google.Ads.Interactivemedia.V3.Api.IAdsRenderingSettingsInvoker")]
	public partial interface IAdsRenderingSettings : IJavaObject, IJavaPeerable {
	}

	[Register ("com/google/ads/interactivemedia/v3/api/AdsRequest", "", "Com.Google.Ads.Interactivemedia.V3.Api.IAdsRequestInvoker")]
	public partial interface IAdsRequest : IJavaObject, IJavaPeerable {
	}

	[Register ("com/google/ads/interactivemedia/v3/api/CompanionAdSlot", "", "Com.Google.Ads.Interactivemedia.V3.Api.ICompanionAdSlotInvoker")]
	public partial interface ICompanionAdSlot : IJavaObject, IJavaPeerable {
	}

	[Register ("com/google/ads/interactivemedia/v3/api/CuePoint", "", "Com.Google.Ads.Interactivemedia.V3.Api.ICuePointInvoker")]
	public partial interface ICuePoint : IJavaObject, IJavaPeerable {
	}

	[Register ("com/google/ads/interactivemedia/v3/api/FriendlyObstruction", "", "Com.Google.Ads.Interactivemedia.V3.Api.IFriendlyObstructionInvoker")]
	public partial interface IFriendlyObstruction : IJavaObject, IJavaPeerable {
	}

	[Register ("com/google/ads/interactivemedia/v3/api/ImaSdkSettings", "", "Com.Google.Ads.Interactivemedia.V3.Api.IImaSdkSettingsInvoker")]
	public partial interface IImaSdkSettings : IJavaObject, IJavaPeerable {
	}
}
