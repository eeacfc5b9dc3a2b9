/*
 * Wraps a Java object that implements the video ad player callback interface, so managed code can
 * call its methods, and also gives Java a way to call into a managed implementation. The
 * constructor first checks that the handle is an instance of the Java interface type, then keeps a
 * global reference to the object's actual runtime class. Each public method looks up a JNI method
 * ID on that class on its first call, caches the ID per instance, packs its arguments and calls
 * through JNIEnv.CallVoidMethod. For the other direction, each static Get...Handler method builds
 * its delegate once around an n_ method, and that n_ method resolves managed peers for the
 * receiver and any object arguments before forwarding to the interface method. Dispose releases
 * the class reference, and after that no public method can resolve a new method ID.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Google.Ads.Interactivemedia.V3.Api.Player
{
	[global::Android.Runtime.Register ("com/google/ads/interactivemedia/v3/api/player/VideoAdPlayer$VideoAdPlayerCallback", DoNotGenerateAcw=true)]
	internal partial class IVideoAdPlayerVideoAdPlayerCallbackInvoker : global::Java.Lang.Object, global::Com.Google.Ads.Interactivemedia.V3.Api.Player.IVideoAdPlayerVideoAdPlayerCallback
	{

		/// <summary>
		/// Class handle of the interface type, taken from the shared _members. Validate checks
		/// instances against this type, which is different from the per-object runtime class held
		/// in class_ref.
		/// </summary>
		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Returns the single static _members, so every base-class member lookup uses the
		/// interface's JNI type name rather than the runtime class of the wrapped object.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Returns the per-instance runtime class instead of the static interface class, so
		/// base-class lookups are made against the concrete Java type of this object.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Global reference to the wrapped object's concrete Java class. The constructor creates it
		/// and Dispose deletes it. Every GetMethodID call in this class resolves against it, so it
		/// has to be non-zero before the first call to any callback method.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Hides the base GetObject so callers get the interface type back. It returns the managed
		/// peer for the handle, and transfer decides whether that peer takes over ownership of the
		/// JNI reference passed in.
		/// </summary>
		public static new IVideoAdPlayerVideoAdPlayerCallback GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IVideoAdPlayerVideoAdPlayerCallback> (handle, transfer);
		}

		/// <summary>
		/// This is called inside the base(...) argument list, so it runs before the base
		/// constructor wraps the handle. An object that does not implement the interface therefore
		/// fails before any peer exists. The handle is returned unchanged so the call can sit
		/// inline in the constructor.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			// The exception message names the object's actual Java class next to the expected
			// interface name, which shows which wrong type was passed in.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.google.ads.interactivemedia.v3.api.player.VideoAdPlayer.VideoAdPlayerCallback"));
			return handle;
		}

		/// <summary>
		/// Releases the class reference before the base dispose releases the object handle itself.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			// The zero check together with the reset that follows means a second Dispose does not
			// delete the same global reference twice.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		
		/// <summary>
		/// The handle has already been validated by the time the body runs, so Handle is known to
		/// implement the interface.
		/// </summary>
		public IVideoAdPlayerVideoAdPlayerCallbackInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference that is only valid during the current
			// native frame. It is promoted to a global reference so it can be used in later calls,
			// and the local one is then deleted so it does not take up a slot in the local
			// reference table.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Cached delegate for Java-to-managed onAdProgress calls. It stays null until its handler
		/// is first requested.
		/// </summary>
		static Delegate cb_onAdProgress_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_Lcom_google_ads_interactivemedia_v3_api_player_VideoProgressUpdate_;
#pragma warning disable 0169
		/// <summary>
		/// Creates the delegate on the first request and returns the same instance afterwards. The
		/// cast picks the delegate type whose shape matches n_OnAdProgress: environment, receiver
		/// and two object references, with no return value.
		/// </summary>
		static Delegate GetOnAdProgress_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_Lcom_google_ads_interactivemedia_v3_api_player_VideoProgressUpdate_Handler ()
		{
			if (cb_onAdProgress_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_Lcom_google_ads_interactivemedia_v3_api_player_VideoProgressUpdate_ == null)
				cb_onAdProgress_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_Lcom_google_ads_interactivemedia_v3_api_player_VideoProgressUpdate_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_OnAdProgress_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_Lcom_google_ads_interactivemedia_v3_api_player_VideoProgressUpdate_);
			return cb_onAdProgress_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_Lcom_google_ads_interactivemedia_v3_api_player_VideoProgressUpdate_;
		}

		/// <summary>
		/// Java calls this with raw JNI pointers. The receiver and both arguments are turned into
		/// managed peers with DoNotTransfer, so the JNI references stay owned by the caller and are
		/// not released here. The call is then forwarded to the managed OnAdProgress
		/// implementation.
		/// </summary>
		static void n_OnAdProgress_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_Lcom_google_ads_interactivemedia_v3_api_player_VideoProgressUpdate_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Google.Ads.Interactivemedia.V3.Api.Player.IVideoAdPlayerVideoAdPlayerCallback __this = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Interactivemedia.V3.Api.Player.IVideoAdPlayerVideoAdPlayerCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Google.Ads.Interactivemedia.V3.Api.Player.AdMediaInfo p0 = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Interactivemedia.V3.Api.Player.AdMediaInfo> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Com.Google.Ads.Interactivemedia.V3.Api.Player.VideoProgressUpdate p1 = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Interactivemedia.V3.Api.Player.VideoProgressUpdate> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.OnAdProgress (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Per-instance cache for the onAdProgress method ID. It is zero until the first call and
		/// is looked up only once after that.
		/// </summary>
		IntPtr id_onAdProgress_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_Lcom_google_ads_interactivemedia_v3_api_player_VideoProgressUpdate_;
		/// <summary>
		/// Calls the Java onAdProgress method on the wrapped object. A null managed argument is
		/// passed as IntPtr.Zero, which Java sees as null. The argument array is allocated on the
		/// stack and is freed when the method returns.
		/// </summary>
		public unsafe void OnAdProgress (global::Com.Google.Ads.Interactivemedia.V3.Api.Player.AdMediaInfo p0, global::Com.Google.Ads.Interactivemedia.V3.Api.Player.VideoProgressUpdate p1)
		{
			// The signature string must match the Java method exactly: one AdMediaInfo reference,
			// then one VideoProgressUpdate reference, with a void return. If it does not match,
			// the lookup finds no method.
			if (id_onAdProgress_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_Lcom_google_ads_interactivemedia_v3_api_player_VideoProgressUpdate_ == IntPtr.Zero)
				id_onAdProgress_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_Lcom_google_ads_interactivemedia_v3_api_player_VideoProgressUpdate_ = JNIEnv.GetMethodID (class_ref, "onAdProgress", "(Lcom/google/ads/interactivemedia/v3/api/player/AdMediaInfo;Lcom/google/ads/interactivemedia/v3/api/player/VideoProgressUpdate;)V");
			// One slot per Java parameter, filled in the same order as the signature. Swapping the
			// two slots would hand Java objects of the wrong types.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			JNIEnv.CallVoidMethod (Handle, id_onAdProgress_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_Lcom_google_ads_interactivemedia_v3_api_player_VideoProgressUpdate_, __args);
		}

		/// <summary>
		/// Cached delegate for Java-to-managed onBuffering calls. It is null until the handler is
		/// first requested.
		/// </summary>
		static Delegate cb_onBuffering_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_;
#pragma warning disable 0169
		/// <summary>
		/// Same lazy pattern as the progress handler, but the delegate type has a single object
		/// argument after the environment and receiver.
		/// </summary>
		static Delegate GetOnBuffering_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_Handler ()
		{
			if (cb_onBuffering_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_ == null)
				cb_onBuffering_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnBuffering_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_);
			return cb_onBuffering_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_;
		}

		/// <summary>
		/// Resolves the receiver and the single media-info argument without taking ownership of
		/// either JNI reference, then calls the managed OnBuffering.
		/// </summary>
		static void n_OnBuffering_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Google.Ads.Interactivemedia.V3.Api.Player.IVideoAdPlayerVideoAdPlayerCallback __this = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Interactivemedia.V3.Api.Player.IVideoAdPlayerVideoAdPlayerCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Google.Ads.Interactivemedia.V3.Api.Player.AdMediaInfo p0 = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Interactivemedia.V3.Api.Player.AdMediaInfo> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnBuffering (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Per-instance cache for the onBuffering method ID. Zero means it has not been looked up
		/// yet.
		/// </summary>
		IntPtr id_onBuffering_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_;
		/// <summary>
		/// Passes the one media-info handle to the Java onBuffering method, or IntPtr.Zero when p0
		/// is null.
		/// </summary>
		public unsafe void OnBuffering (global::Com.Google.Ads.Interactivemedia.V3.Api.Player.AdMediaInfo p0)
		{
			if (id_onBuffering_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_ == IntPtr.Zero)
				id_onBuffering_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_ = JNIEnv.GetMethodID (class_ref, "onBuffering", "(Lcom/google/ads/interactivemedia/v3/api/player/AdMediaInfo;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod (Handle, id_onBuffering_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_, __args);
		}

		/// <summary>
		/// Cached delegate for onContentComplete, the only callback in this class that takes no
		/// arguments.
		/// </summary>
		static Delegate cb_onContentComplete;
#pragma warning disable 0169
		/// <summary>
		/// The delegate type here carries only the environment and receiver pointers, matching
		/// n_OnContentComplete.
		/// </summary>
		static Delegate GetOnContentCompleteHandler ()
		{
			if (cb_onContentComplete == null)
				cb_onContentComplete = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnContentComplete);
			return cb_onContentComplete;
		}

		/// <summary>
		/// There are no argument references to convert. Only the receiver is resolved to its
		/// managed peer before the call is forwarded.
		/// </summary>
		static void n_OnContentComplete (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Ads.Interactivemedia.V3.Api.Player.IVideoAdPlayerVideoAdPlayerCallback __this = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Interactivemedia.V3.Api.Player.IVideoAdPlayerVideoAdPlayerCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnContentComplete ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Per-instance cache for the onContentComplete method ID.
		/// </summary>
		IntPtr id_onContentComplete;
		/// <summary>
		/// There are no parameters, so no JValue array is built and the argument-free
		/// CallVoidMethod overload is used.
		/// </summary>
		public unsafe void OnContentComplete ()
		{
			if (id_onContentComplete == IntPtr.Zero)
				id_onContentComplete = JNIEnv.GetMethodID (class_ref, "onContentComplete", "()V");
			JNIEnv.CallVoidMethod (Handle, id_onContentComplete);
		}

		/// <summary>
		/// Cached delegate for Java-to-managed onEnded calls.
		/// </summary>
		static Delegate cb_onEnded_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_;
#pragma warning disable 0169
		/// <summary>
		/// Builds the one-object-argument delegate for onEnded the first time it is requested and
		/// reuses it after that.
		/// </summary>
		static Delegate GetOnEnded_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_Handler ()
		{
			if (cb_onEnded_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_ == null)
				cb_onEnded_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnEnded_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_);
			return cb_onEnded_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_;
		}

		/// <summary>
		/// Resolves the receiver and media-info peers with DoNotTransfer and forwards to the
		/// managed OnEnded.
		/// </summary>
		static void n_OnEnded_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Google.Ads.Interactivemedia.V3.Api.Player.IVideoAdPlayerVideoAdPlayerCallback __this = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Interactivemedia.V3.Api.Player.IVideoAdPlayerVideoAdPlayerCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Google.Ads.Interactivemedia.V3.Api.Player.AdMediaInfo p0 = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Interactivemedia.V3.Api.Player.AdMediaInfo> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnEnded (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Per-instance cache for the onEnded method ID.
		/// </summary>
		IntPtr id_onEnded_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_;
		/// <summary>
		/// Calls the Java onEnded with the media-info handle, or with a Java null when p0 is null.
		/// </summary>
		public unsafe void OnEnded (global::Com.Google.Ads.Interactivemedia.V3.Api.Player.AdMediaInfo p0)
		{
			if (id_onEnded_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_ == IntPtr.Zero)
				id_onEnded_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_ = JNIEnv.GetMethodID (class_ref, "onEnded", "(Lcom/google/ads/interactivemedia/v3/api/player/AdMediaInfo;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod (Handle, id_onEnded_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_, __args);
		}

		/// <summary>
		/// Cached delegate for Java-to-managed onError calls.
		/// </summary>
		static Delegate cb_onError_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_;
#pragma warning disable 0169
		/// <summary>
		/// Same lazy single-argument delegate pattern, here bound to n_OnError.
		/// </summary>
		static Delegate GetOnError_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_Handler ()
		{
			if (cb_onError_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_ == null)
				cb_onError_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnError_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_);
			return cb_onError_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_;
		}

		/// <summary>
		/// Converts the receiver and media-info pointers to managed peers without taking ownership,
		/// then calls the managed OnError.
		/// </summary>
		static void n_OnError_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Google.Ads.Interactivemedia.V3.Api.Player.IVideoAdPlayerVideoAdPlayerCallback __this = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Interactivemedia.V3.Api.Player.IVideoAdPlayerVideoAdPlayerCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Google.Ads.Interactivemedia.V3.Api.Player.AdMediaInfo p0 = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Interactivemedia.V3.Api.Player.AdMediaInfo> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnError (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Per-instance cache for the onError method ID.
		/// </summary>
		IntPtr id_onError_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_;
		/// <summary>
		/// Calls the Java onError method. The only argument is a media-info reference, and nothing
		/// else describing the error is passed.
		/// </summary>
		public unsafe void OnError (global::Com.Google.Ads.Interactivemedia.V3.Api.Player.AdMediaInfo p0)
		{
			if (id_onError_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_ == IntPtr.Zero)
				id_onError_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_ = JNIEnv.GetMethodID (class_ref, "onError", "(Lcom/google/ads/interactivemedia/v3/api/player/AdMediaInfo;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod (Handle, id_onError_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_, __args);
		}

		/// <summary>
		/// Cached delegate for Java-to-managed onLoaded calls.
		/// </summary>
		static Delegate cb_onLoaded_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_;
#pragma warning disable 0169
		/// <summary>
		/// Builds the onLoaded delegate on the first request and returns the cached one after that.
		/// </summary>
		static Delegate GetOnLoaded_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_Handler ()
		{
			if (cb_onLoaded_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_ == null)
				cb_onLoaded_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnLoaded_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_);
			return cb_onLoaded_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_;
		}

		/// <summary>
		/// Resolves both peers with DoNotTransfer and forwards to the managed OnLoaded.
		/// </summary>
		static void n_OnLoaded_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Google.Ads.Interactivemedia.V3.Api.Player.IVideoAdPlayerVideoAdPlayerCallback __this = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Interactivemedia.V3.Api.Player.IVideoAdPlayerVideoAdPlayerCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Google.Ads.Interactivemedia.V3.Api.Player.AdMediaInfo p0 = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Interactivemedia.V3.Api.Player.AdMediaInfo> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnLoaded (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Per-instance cache for the onLoaded method ID.
		/// </summary>
		IntPtr id_onLoaded_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_;
		/// <summary>
		/// Calls the Java onLoaded with a single media-info handle. A null argument becomes
		/// IntPtr.Zero.
		/// </summary>
		public unsafe void OnLoaded (global::Com.Google.Ads.Interactivemedia.V3.Api.Player.AdMediaInfo p0)
		{
			if (id_onLoaded_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_ == IntPtr.Zero)
				id_onLoaded_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_ = JNIEnv.GetMethodID (class_ref, "onLoaded", "(Lcom/google/ads/interactivemedia/v3/api/player/AdMediaInfo;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod (Handle, id_onLoaded_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_, __args);
		}

		/// <summary>
		/// Cached delegate for Java-to-managed onPause calls.
		/// </summary>
		static Delegate cb_onPause_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_;
#pragma warning disable 0169
		/// <summary>
		/// Lazily creates the single-object-argument delegate for onPause.
		/// </summary>
		static Delegate GetOnPause_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_Handler ()
		{
			if (cb_onPause_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_ == null)
				cb_onPause_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnPause_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_);
			return cb_onPause_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_;
		}

		/// <summary>
		/// Resolves the receiver and media-info peers and forwards to the managed OnPause. Neither
		/// JNI reference is released here.
		/// </summary>
		static void n_OnPause_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Google.Ads.Interactivemedia.V3.Api.Player.IVideoAdPlayerVideoAdPlayerCallback __this = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Interactivemedia.V3.Api.Player.IVideoAdPlayerVideoAdPlayerCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Google.Ads.Interactivemedia.V3.Api.Player.AdMediaInfo p0 = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Interactivemedia.V3.Api.Player.AdMediaInfo> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnPause (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Per-instance cache for the onPause method ID.
		/// </summary>
		IntPtr id_onPause_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_;
		/// <summary>
		/// Calls the Java onPause with the media-info handle in the single argument slot.
		/// </summary>
		public unsafe void OnPause (global::Com.Google.Ads.Interactivemedia.V3.Api.Player.AdMediaInfo p0)
		{
			if (id_onPause_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_ == IntPtr.Zero)
				id_onPause_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_ = JNIEnv.GetMethodID (class_ref, "onPause", "(Lcom/google/ads/interactivemedia/v3/api/player/AdMediaInfo;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod (Handle, id_onPause_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_, __args);
		}

		/// <summary>
		/// Cached delegate for Java-to-managed onPlay calls.
		/// </summary>
		static Delegate cb_onPlay_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_;
#pragma warning disable 0169
		/// <summary>
		/// Creates the onPlay delegate once and reuses it on every later request.
		/// </summary>
		static Delegate GetOnPlay_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_Handler ()
		{
			if (cb_onPlay_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_ == null)
				cb_onPlay_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnPlay_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_);
			return cb_onPlay_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_;
		}

		/// <summary>
		/// Converts the receiver and media-info pointers to managed peers without ownership, then
		/// calls the managed OnPlay.
		/// </summary>
		static void n_OnPlay_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Google.Ads.Interactivemedia.V3.Api.Player.IVideoAdPlayerVideoAdPlayerCallback __this = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Interactivemedia.V3.Api.Player.IVideoAdPlayerVideoAdPlayerCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Google.Ads.Interactivemedia.V3.Api.Player.AdMediaInfo p0 = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Interactivemedia.V3.Api.Player.AdMediaInfo> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnPlay (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Per-instance cache for the onPlay method ID.
		/// </summary>
		IntPtr id_onPlay_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_;
		/// <summary>
		/// Calls the Java onPlay on the wrapped object, passing a Java null when p0 is null.
		/// </summary>
		public unsafe void OnPlay (global::Com.Google.Ads.Interactivemedia.V3.Api.Player.AdMediaInfo p0)
		{
			if (id_onPlay_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_ == IntPtr.Zero)
				id_onPlay_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_ = JNIEnv.GetMethodID (class_ref, "onPlay", "(Lcom/google/ads/interactivemedia/v3/api/player/AdMediaInfo;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod (Handle, id_onPlay_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_, __args);
		}

		/// <summary>
		/// Cached delegate for Java-to-managed onResume calls.
		/// </summary>
		static Delegate cb_onResume_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_;
#pragma warning disable 0169
		/// <summary>
		/// Lazily creates the single-object-argument delegate for onResume.
		/// </summary>
		static Delegate GetOnResume_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_Handler ()
		{
			if (cb_onResume_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_ == null)
				cb_onResume_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnResume_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_);
			return cb_onResume_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_;
		}

		/// <summary>
		/// Resolves both peers with DoNotTransfer and forwards to the managed OnResume.
		/// </summary>
		static void n_OnResume_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Google.Ads.Interactivemedia.V3.Api.Player.IVideoAdPlayerVideoAdPlayerCallback __this = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Interactivemedia.V3.Api.Player.IVideoAdPlayerVideoAdPlayerCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Google.Ads.Interactivemedia.V3.Api.Player.AdMediaInfo p0 = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Interactivemedia.V3.Api.Player.AdMediaInfo> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnResume (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Per-instance cache for the onResume method ID.
		/// </summary>
		IntPtr id_onResume_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_;
		/// <summary>
		/// Calls the Java onResume with the media-info handle, or IntPtr.Zero when p0 is null.
		/// </summary>
		public unsafe void OnResume (global::Com.Google.Ads.Interactivemedia.V3.Api.Player.AdMediaInfo p0)
		{
			if (id_onResume_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_ == IntPtr.Zero)
				id_onResume_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_ = JNIEnv.GetMethodID (class_ref, "onResume", "(Lcom/google/ads/interactivemedia/v3/api/player/AdMediaInfo;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod (Handle, id_onResume_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_, __args);
		}

		/// <summary>
		/// Cached delegate for onVolumeChanged, the only callback here that mixes an object
		/// argument with a primitive one.
		/// </summary>
		static Delegate cb_onVolumeChanged_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_I;
#pragma warning disable 0169
		/// <summary>
		/// The delegate type ends in an int parameter instead of a second object reference,
		/// matching n_OnVolumeChanged.
		/// </summary>
		static Delegate GetOnVolumeChanged_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_IHandler ()
		{
			if (cb_onVolumeChanged_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_I == null)
				cb_onVolumeChanged_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_V) n_OnVolumeChanged_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_I);
			return cb_onVolumeChanged_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_I;
		}

		/// <summary>
		/// The volume arrives as a plain int and is passed through unchanged. Only the receiver and
		/// the media-info pointer need a peer lookup.
		/// </summary>
		static void n_OnVolumeChanged_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
		{
			global::Com.Google.Ads.Interactivemedia.V3.Api.Player.IVideoAdPlayerVideoAdPlayerCallback __this = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Interactivemedia.V3.Api.Player.IVideoAdPlayerVideoAdPlayerCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Google.Ads.Interactivemedia.V3.Api.Player.AdMediaInfo p0 = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Interactivemedia.V3.Api.Player.AdMediaInfo> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnVolumeChanged (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Per-instance cache for the onVolumeChanged method ID. Its signature ends in I, the JNI
		/// code for a Java int.
		/// </summary>
		IntPtr id_onVolumeChanged_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_I;
		/// <summary>
		/// Calls the Java onVolumeChanged with a media-info reference and an int volume.
		/// </summary>
		public unsafe void OnVolumeChanged (global::Com.Google.Ads.Interactivemedia.V3.Api.Player.AdMediaInfo p0, int p1)
		{
			if (id_onVolumeChanged_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_I == IntPtr.Zero)
				id_onVolumeChanged_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_I = JNIEnv.GetMethodID (class_ref, "onVolumeChanged", "(Lcom/google/ads/interactivemedia/v3/api/player/AdMediaInfo;I)V");
			// Two slots: one for the object handle and one for the int, in signature order.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// The int is stored in the JValue by value, so there is no handle and no null check
			// for it. For example, p1 = 50 reaches Java as the int 50.
			__args [1] = new JValue (p1);
			JNIEnv.CallVoidMethod (Handle, id_onVolumeChanged_Lcom_google_ads_interactivemedia_v3_api_player_AdMediaInfo_I, __args);
		}
		/// <summary>
		/// Shared peer-member table keyed by the JNI name of the nested interface, using $ as the
		/// nested-type separator. As a static readonly field it is set when the type is
		/// initialized, so java_class_ref can read it inside Validate during the very first
		/// constructor call.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/google/ads/interactivemedia/v3/api/player/VideoAdPlayer$VideoAdPlayerCallback", typeof (IVideoAdPlayerVideoAdPlayerCallbackInvoker));
	}
}
