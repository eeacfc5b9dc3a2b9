/*
 * Wraps Java objects of the ad SDK's BaseManager and CompanionAd types so managed code can call
 * them through JNI. Each invoker checks in its constructor that the handle is an instance of the
 * expected Java type. It then holds a global reference to the object's runtime class and uses it
 * to look up method IDs on first use. Properties and methods turn into JNI calls on that instance,
 * while the static n_ methods, reached through lazily built delegates, carry calls in the other
 * direction, from Java into a managed implementation. Dispose must run to release the global class
 * reference.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Google.Ads.Interactivemedia.V3.Api {
	/// <summary>
	/// Managed proxy for a Java object whose class implements BaseManager. It also implements the
	/// player's IAdProgressProvider, so one wrapper serves both interfaces.
	/// </summary>
	[Register ("com/google/ads/interactivemedia/v3/api/BaseManager", DoNotGenerateAcw=true)]
	internal class IBaseManagerInvoker : Java.Lang.Object, IBaseManager, Com.Google.Ads.Interactivemedia.V3.Api.Player.IAdProgressProvider {

		/// <summary>
		/// JNI class reference for the BaseManager interface itself, taken from the shared peer
		/// members; Validate uses it for the instance-of check.
		/// </summary>
		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// The base object is handed the concrete runtime class held in class_ref, not the
		/// interface class, together with the managed peer type below.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Global reference to the wrapped object's runtime class, created in the constructor and
		/// deleted in Dispose; every method-ID lookup in this class goes through it.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Hides the base GetObject so callers get an IBaseManager back; transfer says whether the
		/// wrapper takes over the handle's reference.
		/// </summary>
		public static new IBaseManager GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return Java.Lang.Object.GetObject<IBaseManager> (handle, transfer);
		}

		/// <summary>
		/// Runs before the base constructor so a wrong handle fails fast with InvalidCastException,
		/// whose message names the actual Java class, instead of failing later at the first JNI
		/// call.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.google.ads.interactivemedia.v3.api.BaseManager"));
			return handle;
		}

		/// <summary>
		/// Deletes the global class reference once and zeroes it, so a second Dispose skips the
		/// delete, then lets the base release the object handle.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// GetObjectClass returns a local reference that stays valid only during the current native
		/// frame, so it is promoted to a global reference for the wrapper's lifetime and the local
		/// one is freed at once.
		/// </summary>
		public IBaseManagerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Delegate shared by all instances for the Java-to-managed direction; the method ID below
		/// is per instance because it is resolved against this object's own class.
		/// </summary>
		static Delegate cb_getAdProgressInfo;
		IntPtr id_getAdProgressInfo;
		/// <summary>
		/// Builds the wrapped delegate on the first request and returns the same one afterwards.
		/// </summary>
		static Delegate GetGetAdProgressInfoHandler ()
		{
			if (cb_getAdProgressInfo == null)
				cb_getAdProgressInfo = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetAdProgressInfo));
			return cb_getAdProgressInfo;
		}

		/// <summary>
		/// Callback entry from Java: looks up the managed peer without taking over the reference,
		/// reads AdProgressInfo, and returns it as a new local handle that the Java caller then
		/// owns.
		/// </summary>
		static IntPtr n_GetAdProgressInfo (IntPtr jnienv, IntPtr native__this)
		{
			IBaseManager __this = Java.Lang.Object.GetObject<IBaseManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.AdProgressInfo);
		}

		/// <summary>
		/// Resolves getAdProgressInfo once, then calls it on each read; TransferLocalRef lets the
		/// returned wrapper own the local reference, so no reference leaks per call.
		/// </summary>
		public Com.Google.Ads.Interactivemedia.V3.Api.IAdProgressInfo AdProgressInfo {
			get {
				if (id_getAdProgressInfo == IntPtr.Zero)
					id_getAdProgressInfo = JNIEnv.GetMethodID (class_ref, "getAdProgressInfo", "()Lcom/google/ads/interactivemedia/v3/api/AdProgressInfo;");
				return Java.Lang.Object.GetObject<Com.Google.Ads.Interactivemedia.V3.Api.IAdProgressInfo> (JNIEnv.CallObjectMethod  (Handle, id_getAdProgressInfo), JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getCurrentAd;
		IntPtr id_getCurrentAd;
		static Delegate GetGetCurrentAdHandler ()
		{
			if (cb_getCurrentAd == null)
				cb_getCurrentAd = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetCurrentAd));
			return cb_getCurrentAd;
		}

		/// <summary>
		/// Same pattern as n_GetAdProgressInfo, converting CurrentAd to a local JNI handle for the
		/// Java caller.
		/// </summary>
		static IntPtr n_GetCurrentAd (IntPtr jnienv, IntPtr native__this)
		{
			IBaseManager __this = Java.Lang.Object.GetObject<IBaseManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.CurrentAd);
		}

		/// <summary>
		/// Reads the current ad through a cached method ID. For example, the first read looks up
		/// getCurrentAd with signature ()Lcom/google/ads/interactivemedia/v3/api/Ad; and later
		/// reads reuse that ID.
		/// </summary>
		public Com.Google.Ads.Interactivemedia.V3.Api.IAd CurrentAd {
			get {
				if (id_getCurrentAd == IntPtr.Zero)
					id_getCurrentAd = JNIEnv.GetMethodID (class_ref, "getCurrentAd", "()Lcom/google/ads/interactivemedia/v3/api/Ad;");
				return Java.Lang.Object.GetObject<Com.Google.Ads.Interactivemedia.V3.Api.IAd> (JNIEnv.CallObjectMethod  (Handle, id_getCurrentAd), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// The handler and callback for isCustomPlaybackUsed carry Obsolete attributes; the
		/// property they serve does not.
		/// </summary>
		static Delegate cb_isCustomPlaybackUsed;
		[Obsolete]
		static Delegate GetIsCustomPlaybackUsedHandler ()
		{
			if (cb_isCustomPlaybackUsed == null)
				cb_isCustomPlaybackUsed = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_Z (n_IsCustomPlaybackUsed));
			return cb_isCustomPlaybackUsed;
		}

#pragma warning disable 0169
		[Obsolete]
		static bool n_IsCustomPlaybackUsed (IntPtr jnienv, IntPtr native__this)
		{
			IBaseManager __this = Java.Lang.Object.GetObject<IBaseManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsCustomPlaybackUsed;
		}
#pragma warning restore 0169

		IntPtr id_isCustomPlaybackUsed;
		/// <summary>
		/// Java boolean result returned directly as a bool; there is no object reference to own or
		/// release.
		/// </summary>
		public unsafe bool IsCustomPlaybackUsed {
			get {
				if (id_isCustomPlaybackUsed == IntPtr.Zero)
					id_isCustomPlaybackUsed = JNIEnv.GetMethodID (class_ref, "isCustomPlaybackUsed", "()Z");
				return JNIEnv.CallBooleanMethod  (Handle, id_isCustomPlaybackUsed);
			}
		}

		static Delegate cb_addAdErrorListener_Lcom_google_ads_interactivemedia_v3_api_AdErrorEvent_AdErrorListener_;
		static Delegate GetAddAdErrorListener_Lcom_google_ads_interactivemedia_v3_api_AdErrorEvent_AdErrorListener_Handler ()
		{
			if (cb_addAdErrorListener_Lcom_google_ads_interactivemedia_v3_api_AdErrorEvent_AdErrorListener_ == null)
				cb_addAdErrorListener_Lcom_google_ads_interactivemedia_v3_api_AdErrorEvent_AdErrorListener_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_AddAdErrorListener_Lcom_google_ads_interactivemedia_v3_api_AdErrorEvent_AdErrorListener_));
			return cb_addAdErrorListener_Lcom_google_ads_interactivemedia_v3_api_AdErrorEvent_AdErrorListener_;
		}

#pragma warning disable 0169
		/// <summary>
		/// Both the manager and the listener argument are wrapped with DoNotTransfer because Java
		/// still owns those references for the length of the callback.
		/// </summary>
		static void n_AddAdErrorListener_Lcom_google_ads_interactivemedia_v3_api_AdErrorEvent_AdErrorListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			IBaseManager __this = Java.Lang.Object.GetObject<IBaseManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			Com.Google.Ads.Interactivemedia.V3.Api.IAdErrorEventAdErrorListener p0 = Java.Lang.Object.GetObject<Com.Google.Ads.Interactivemedia.V3.Api.IAdErrorEventAdErrorListener> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.AddAdErrorListener (p0);
		}
#pragma warning restore 0169

		IntPtr id_addAdErrorListener_Lcom_google_ads_interactivemedia_v3_api_AdErrorEvent_AdErrorListener_;
		/// <summary>
		/// Packs the listener into a one-slot stack-allocated JValue array, which is valid only
		/// inside this method, and passes it to addAdErrorListener.
		/// </summary>
		public unsafe void AddAdErrorListener (Com.Google.Ads.Interactivemedia.V3.Api.IAdErrorEventAdErrorListener p0)
		{
			if (id_addAdErrorListener_Lcom_google_ads_interactivemedia_v3_api_AdErrorEvent_AdErrorListener_ == IntPtr.Zero)
				id_addAdErrorListener_Lcom_google_ads_interactivemedia_v3_api_AdErrorEvent_AdErrorListener_ = JNIEnv.GetMethodID (class_ref, "addAdErrorListener", "(Lcom/google/ads/interactivemedia/v3/api/AdErrorEvent$AdErrorListener;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod  (Handle, id_addAdErrorListener_Lcom_google_ads_interactivemedia_v3_api_AdErrorEvent_AdErrorListener_, __args);
		}

		/// <summary>
		/// Handler pair for addAdEventListener, following the same lazy pattern as the
		/// error-listener handler above.
		/// </summary>
		static Delegate cb_addAdEventListener_Lcom_google_ads_interactivemedia_v3_api_AdEvent_AdEventListener_;
		static Delegate GetAddAdEventListener_Lcom_google_ads_interactivemedia_v3_api_AdEvent_AdEventListener_Handler ()
		{
			if (cb_addAdEventListener_Lcom_google_ads_interactivemedia_v3_api_AdEvent_AdEventListener_ == null)
				cb_addAdEventListener_Lcom_google_ads_interactivemedia_v3_api_AdEvent_AdEventListener_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_AddAdEventListener_Lcom_google_ads_interactivemedia_v3_api_AdEvent_AdEventListener_));
			return cb_addAdEventListener_Lcom_google_ads_interactivemedia_v3_api_AdEvent_AdEventListener_;
		}

#pragma warning disable 0169
		static void n_AddAdEventListener_Lcom_google_ads_interactivemedia_v3_api_AdEvent_AdEventListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			IBaseManager __this = Java.Lang.Object.GetObject<IBaseManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			Com.Google.Ads.Interactivemedia.V3.Api.IAdEventAdEventListener p0 = Java.Lang.Object.GetObject<Com.Google.Ads.Interactivemedia.V3.Api.IAdEventAdEventListener> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.AddAdEventListener (p0);
		}
#pragma warning restore 0169

		IntPtr id_addAdEventListener_Lcom_google_ads_interactivemedia_v3_api_AdEvent_AdEventListener_;
		/// <summary>
		/// Same argument marshalling as AddAdErrorListener, but it resolves addAdEventListener with
		/// the AdEvent$AdEventListener signature.
		/// </summary>
		public unsafe void AddAdEventListener (Com.Google.Ads.Interactivemedia.V3.Api.IAdEventAdEventListener p0)
		{
			if (id_addAdEventListener_Lcom_google_ads_interactivemedia_v3_api_AdEvent_AdEventListener_ == IntPtr.Zero)
				id_addAdEventListener_Lcom_google_ads_interactivemedia_v3_api_AdEvent_AdEventListener_ = JNIEnv.GetMethodID (class_ref, "addAdEventListener", "(Lcom/google/ads/interactivemedia/v3/api/AdEvent$AdEventListener;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod  (Handle, id_addAdEventListener_Lcom_google_ads_interactivemedia_v3_api_AdEvent_AdEventListener_, __args);
		}

		static Delegate cb_destroy;
		static Delegate GetDestroyHandler ()
		{
			if (cb_destroy == null)
				cb_destroy = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_V (n_Destroy));
			return cb_destroy;
		}

#pragma warning disable 0169
		static void n_Destroy (IntPtr jnienv, IntPtr native__this)
		{
			IBaseManager __this = Java.Lang.Object.GetObject<IBaseManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Destroy ();
		}
#pragma warning restore 0169

		IntPtr id_destroy;
		/// <summary>
		/// Forwards to the Java destroy method. This does not free the managed wrapper or its class
		/// reference; Dispose still has to do that.
		/// </summary>
		public unsafe void Destroy ()
		{
			if (id_destroy == IntPtr.Zero)
				id_destroy = JNIEnv.GetMethodID (class_ref, "destroy", "()V");
			JNIEnv.CallVoidMethod  (Handle, id_destroy);
		}

		static Delegate cb_init;
		static Delegate GetInitHandler ()
		{
			if (cb_init == null)
				cb_init = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_V (n_Init));
			return cb_init;
		}

#pragma warning disable 0169
		static void n_Init (IntPtr jnienv, IntPtr native__this)
		{
			IBaseManager __this = Java.Lang.Object.GetObject<IBaseManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Init ();
		}
#pragma warning restore 0169

		IntPtr id_init;
		/// <summary>
		/// Overload with no arguments. Java's init is overloaded too, so the method ID is resolved
		/// by the ()V signature and cached apart from the settings overload.
		/// </summary>
		public unsafe void Init ()
		{
			if (id_init == IntPtr.Zero)
				id_init = JNIEnv.GetMethodID (class_ref, "init", "()V");
			JNIEnv.CallVoidMethod  (Handle, id_init);
		}

		static Delegate cb_init_Lcom_google_ads_interactivemedia_v3_api_AdsRenderingSettings_;
		static Delegate GetInit_Lcom_google_ads_interactivemedia_v3_api_AdsRenderingSettings_Handler ()
		{
			if (cb_init_Lcom_google_ads_interactivemedia_v3_api_AdsRenderingSettings_ == null)
				cb_init_Lcom_google_ads_interactivemedia_v3_api_AdsRenderingSettings_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_Init_Lcom_google_ads_interactivemedia_v3_api_AdsRenderingSettings_));
			return cb_init_Lcom_google_ads_interactivemedia_v3_api_AdsRenderingSettings_;
		}

#pragma warning disable 0169
		static void n_Init_Lcom_google_ads_interactivemedia_v3_api_AdsRenderingSettings_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			IBaseManager __this = Java.Lang.Object.GetObject<IBaseManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			Com.Google.Ads.Interactivemedia.V3.Api.IAdsRenderingSettings p0 = Java.Lang.Object.GetObject<Com.Google.Ads.Interactivemedia.V3.Api.IAdsRenderingSettings> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.Init (p0);
		}
#pragma warning restore 0169

		IntPtr id_init_Lcom_google_ads_interactivemedia_v3_api_AdsRenderingSettings_;
		/// <summary>
		/// Its own cached ID, keyed by the AdsRenderingSettings signature, keeps the two init
		/// overloads from sharing a method ID.
		/// </summary>
		public unsafe void Init (Com.Google.Ads.Interactivemedia.V3.Api.IAdsRenderingSettings p0)
		{
			if (id_init_Lcom_google_ads_interactivemedia_v3_api_AdsRenderingSettings_ == IntPtr.Zero)
				id_init_Lcom_google_ads_interactivemedia_v3_api_AdsRenderingSettings_ = JNIEnv.GetMethodID (class_ref, "init", "(Lcom/google/ads/interactivemedia/v3/api/AdsRenderingSettings;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod  (Handle, id_init_Lcom_google_ads_interactivemedia_v3_api_AdsRenderingSettings_, __args);
		}

		/// <summary>
		/// Handler pair for removeAdErrorListener, built lazily like the add handlers.
		/// </summary>
		static Delegate cb_removeAdErrorListener_Lcom_google_ads_interactivemedia_v3_api_AdErrorEvent_AdErrorListener_;
		static Delegate GetRemoveAdErrorListener_Lcom_google_ads_interactivemedia_v3_api_AdErrorEvent_AdErrorListener_Handler ()
		{
			if (cb_removeAdErrorListener_Lcom_google_ads_interactivemedia_v3_api_AdErrorEvent_AdErrorListener_ == null)
				cb_removeAdErrorListener_Lcom_google_ads_interactivemedia_v3_api_AdErrorEvent_AdErrorListener_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_RemoveAdErrorListener_Lcom_google_ads_interactivemedia_v3_api_AdErrorEvent_AdErrorListener_));
			return cb_removeAdErrorListener_Lcom_google_ads_interactivemedia_v3_api_AdErrorEvent_AdErrorListener_;
		}

#pragma warning disable 0169
		static void n_RemoveAdErrorListener_Lcom_google_ads_interactivemedia_v3_api_AdErrorEvent_AdErrorListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			IBaseManager __this = Java.Lang.Object.GetObject<IBaseManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			Com.Google.Ads.Interactivemedia.V3.Api.IAdErrorEventAdErrorListener p0 = Java.Lang.Object.GetObject<Com.Google.Ads.Interactivemedia.V3.Api.IAdErrorEventAdErrorListener> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.RemoveAdErrorListener (p0);
		}
#pragma warning restore 0169

		IntPtr id_removeAdErrorListener_Lcom_google_ads_interactivemedia_v3_api_AdErrorEvent_AdErrorListener_;
		/// <summary>
		/// Passes the listener through to Java; the managed side does no matching or lookup of its
		/// own.
		/// </summary>
		public unsafe void RemoveAdErrorListener (Com.Google.Ads.Interactivemedia.V3.Api.IAdErrorEventAdErrorListener p0)
		{
			if (id_removeAdErrorListener_Lcom_google_ads_interactivemedia_v3_api_AdErrorEvent_AdErrorListener_ == IntPtr.Zero)
				id_removeAdErrorListener_Lcom_google_ads_interactivemedia_v3_api_AdErrorEvent_AdErrorListener_ = JNIEnv.GetMethodID (class_ref, "removeAdErrorListener", "(Lcom/google/ads/interactivemedia/v3/api/AdErrorEvent$AdErrorListener;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod  (Handle, id_removeAdErrorListener_Lcom_google_ads_interactivemedia_v3_api_AdErrorEvent_AdErrorListener_, __args);
		}

		static Delegate cb_removeAdEventListener_Lcom_google_ads_interactivemedia_v3_api_AdEvent_AdEventListener_;
		static Delegate GetRemoveAdEventListener_Lcom_google_ads_interactivemedia_v3_api_AdEvent_AdEventListener_Handler ()
		{
			if (cb_removeAdEventListener_Lcom_google_ads_interactivemedia_v3_api_AdEvent_AdEventListener_ == null)
				cb_removeAdEventListener_Lcom_google_ads_interactivemedia_v3_api_AdEvent_AdEventListener_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_RemoveAdEventListener_Lcom_google_ads_interactivemedia_v3_api_AdEvent_AdEventListener_));
			return cb_removeAdEventListener_Lcom_google_ads_interactivemedia_v3_api_AdEvent_AdEventListener_;
		}

#pragma warning disable 0169
		static void n_RemoveAdEventListener_Lcom_google_ads_interactivemedia_v3_api_AdEvent_AdEventListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			IBaseManager __this = Java.Lang.Object.GetObject<IBaseManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			Com.Google.Ads.Interactivemedia.V3.Api.IAdEventAdEventListener p0 = Java.Lang.Object.GetObject<Com.Google.Ads.Interactivemedia.V3.Api.IAdEventAdEventListener> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.RemoveAdEventListener (p0);
		}
#pragma warning restore 0169

		IntPtr id_removeAdEventListener_Lcom_google_ads_interactivemedia_v3_api_AdEvent_AdEventListener_;
		/// <summary>
		/// Mirrors AddAdEventListener but calls removeAdEventListener with the same one-argument
		/// marshalling.
		/// </summary>
		public unsafe void RemoveAdEventListener (Com.Google.Ads.Interactivemedia.V3.Api.IAdEventAdEventListener p0)
		{
			if (id_removeAdEventListener_Lcom_google_ads_interactivemedia_v3_api_AdEvent_AdEventListener_ == IntPtr.Zero)
				id_removeAdEventListener_Lcom_google_ads_interactivemedia_v3_api_AdEvent_AdEventListener_ = JNIEnv.GetMethodID (class_ref, "removeAdEventListener", "(Lcom/google/ads/interactivemedia/v3/api/AdEvent$AdEventListener;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod  (Handle, id_removeAdEventListener_Lcom_google_ads_interactivemedia_v3_api_AdEvent_AdEventListener_, __args);
		}

		static Delegate cb_getAdProgress;
		IntPtr id_getAdProgress;
		static Delegate GetGetAdProgressHandler ()
		{
			if (cb_getAdProgress == null)
				cb_getAdProgress = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetAdProgress));
			return cb_getAdProgress;
		}

		/// <summary>
		/// Returns the managed AdProgress value to a Java caller as a new local reference.
		/// </summary>
		static IntPtr n_GetAdProgress (IntPtr jnienv, IntPtr native__this)
		{
			IBaseManager __this = Java.Lang.Object.GetObject<IBaseManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.AdProgress);
		}

		/// <summary>
		/// Returns a VideoProgressUpdate wrapper built from a call to getAdProgress, and takes over
		/// that call's local reference.
		/// </summary>
		public Com.Google.Ads.Interactivemedia.V3.Api.Player.VideoProgressUpdate AdProgress {
			get {
				if (id_getAdProgress == IntPtr.Zero)
					id_getAdProgress = JNIEnv.GetMethodID (class_ref, "getAdProgress", "()Lcom/google/ads/interactivemedia/v3/api/player/VideoProgressUpdate;");
				return Java.Lang.Object.GetObject<Com.Google.Ads.Interactivemedia.V3.Api.Player.VideoProgressUpdate> (JNIEnv.CallObjectMethod  (Handle, id_getAdProgress), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Peer metadata that ties this invoker to the Java BaseManager type; java_class_ref,
		/// JniPeerMembers and ThresholdType all read from it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/google/ads/interactivemedia/v3/api/BaseManager", typeof (IBaseManagerInvoker));
	}
	
	/// <summary>
	/// Managed proxy for a Java CompanionAd object, exposing its framework, size and resource value
	/// as read-only properties.
	/// </summary>
	[Register ("com/google/ads/interactivemedia/v3/api/CompanionAd", DoNotGenerateAcw=true)]
	internal class ICompanionAdInvoker : Java.Lang.Object, ICompanionAd {

		/// <summary>
		/// Class reference for the CompanionAd interface, used only by Validate.
		/// </summary>
		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		IntPtr class_ref;

		public static new ICompanionAd GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return Java.Lang.Object.GetObject<ICompanionAd> (handle, transfer);
		}

		/// <summary>
		/// Same early type check as the BaseManager wrapper, with CompanionAd named in the error
		/// message.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.google.ads.interactivemedia.v3.api.CompanionAd"));
			return handle;
		}

		/// <summary>
		/// Frees the global class reference once, zeroes it, then hands off to the base Dispose.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// Holds a global reference to the runtime class so the per-instance method IDs stay valid
		/// after this constructor's native frame ends.
		/// </summary>
		public ICompanionAdInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate cb_getApiFramework;
		IntPtr id_getApiFramework;
		static Delegate GetGetApiFrameworkHandler ()
		{
			if (cb_getApiFramework == null)
				cb_getApiFramework = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetApiFramework));
			return cb_getApiFramework;
		}

		/// <summary>
		/// Turns the managed string into a new Java string for the Java caller.
		/// </summary>
		static IntPtr n_GetApiFramework (IntPtr jnienv, IntPtr native__this)
		{
			ICompanionAd __this = Java.Lang.Object.GetObject<ICompanionAd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.ApiFramework);
		}

		/// <summary>
		/// GetString turns the Java string into a managed one and releases the local reference the
		/// call returned.
		/// </summary>
		public string ApiFramework {
			get {
				if (id_getApiFramework == IntPtr.Zero)
					id_getApiFramework = JNIEnv.GetMethodID (class_ref, "getApiFramework", "()Ljava/lang/String;");
				return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getApiFramework), JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getHeight;
		IntPtr id_getHeight;
		static Delegate GetGetHeightHandler ()
		{
			if (cb_getHeight == null)
				cb_getHeight = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_I (n_GetHeight));
			return cb_getHeight;
		}

		/// <summary>
		/// Returns the int directly; JNI passes primitive results without wrapping them.
		/// </summary>
		static int n_GetHeight (IntPtr jnienv, IntPtr native__this)
		{
			ICompanionAd __this = Java.Lang.Object.GetObject<ICompanionAd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Height;
		}

		public int Height {
			get {
				if (id_getHeight == IntPtr.Zero)
					id_getHeight = JNIEnv.GetMethodID (class_ref, "getHeight", "()I");
				return JNIEnv.CallIntMethod  (Handle, id_getHeight);
			}
		}

		static Delegate cb_getResourceValue;
		IntPtr id_getResourceValue;
		static Delegate GetGetResourceValueHandler ()
		{
			if (cb_getResourceValue == null)
				cb_getResourceValue = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetResourceValue));
			return cb_getResourceValue;
		}

		/// <summary>
		/// Returns ResourceValue to a Java caller as a new Java string.
		/// </summary>
		static IntPtr n_GetResourceValue (IntPtr jnienv, IntPtr native__this)
		{
			ICompanionAd __this = Java.Lang.Object.GetObject<ICompanionAd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.ResourceValue);
		}

		/// <summary>
		/// Same string conversion as ApiFramework, calling getResourceValue.
		/// </summary>
		public string ResourceValue {
			get {
				if (id_getResourceValue == IntPtr.Zero)
					id_getResourceValue = JNIEnv.GetMethodID (class_ref, "getResourceValue", "()Ljava/lang/String;");
				return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getResourceValue), JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getWidth;
		IntPtr id_getWidth;
		static Delegate GetGetWidthHandler ()
		{
			if (cb_getWidth == null)
				cb_getWidth = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_I (n_GetWidth));
			return cb_getWidth;
		}

		/// <summary>
		/// Passes the managed Width value straight back to Java as an int.
		/// </summary>
		static int n_GetWidth (IntPtr jnienv, IntPtr native__this)
		{
			ICompanionAd __this = Java.Lang.Object.GetObject<ICompanionAd> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Width;
		}

		/// <summary>
		/// Same int pattern as Height, calling getWidth.
		/// </summary>
		public int Width {
			get {
				if (id_getWidth == IntPtr.Zero)
					id_getWidth = JNIEnv.GetMethodID (class_ref, "getWidth", "()I");
				return JNIEnv.CallIntMethod  (Handle, id_getWidth);
			}
		}

		/// <summary>
		/// Peer metadata linking this invoker to the Java CompanionAd type; the static class
		/// reference and peer members come from here.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/google/ads/interactivemedia/v3/api/CompanionAd", typeof (ICompanionAdInvoker));
	}
}
