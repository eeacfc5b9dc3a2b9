/*
 * Wraps a Java object that implements the StreamRequest interface so managed code can read and
 * change its fields through JNI. Every property getter resolves a Java method ID the first time it
 * is used, calls that method on the wrapped handle, and converts the returned local reference into
 * a managed string, dictionary or wrapper object. Setters turn the managed value into a JNI
 * argument, pass it in a one-slot stack array, and release any local reference they created. The
 * static n_ methods and their handler factories work the other way round, forwarding a Java-side
 * call onto a managed IStreamRequest. The constructor must set class_ref before any method ID
 * lookup, and Dispose releases it.
 */
using System;
using Android.Runtime;

namespace Com.Google.Ads.Interactivemedia.V3.Api {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.google.ads.interactivemedia.v3.api']/interface[@name='StreamRequest']"
	[Register ("com/google/ads/interactivemedia/v3/api/StreamRequest", DoNotGenerateAcw=true)]
	internal class IStreamRequestInvoker : global::Java.Lang.Object, global::Com.Google.Ads.Interactivemedia.V3.Api.IStreamRequest {
		/// <summary>
		/// Peer metadata keyed on the Java interface name and this invoker type; java_class_ref and
		/// ThresholdType both read from it.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/google/ads/interactivemedia/v3/api/StreamRequest", typeof (IStreamRequestInvoker));

		/// <summary>
		/// Class handle of the StreamRequest interface itself, used only by Validate for the
		/// instance-of test. It is not the same as class_ref, which holds the concrete runtime
		/// class of the wrapped object.
		/// </summary>
		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Exposes the shared static metadata so the base Java.Lang.Object machinery resolves
		/// members against StreamRequest.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Global reference to the wrapped object's concrete class, created in the constructor and
		/// released in Dispose. Every GetMethodID call below looks methods up against this class,
		/// so those lookups depend on the constructor having run.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Hands the base class the concrete class reference rather than the interface's class
		/// handle.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// The managed type the base class compares against, taken from the peer metadata built for
		/// this invoker.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Returns the managed peer for a raw handle. The transfer argument decides whether the
		/// returned wrapper takes over the reference it is given or leaves it with the caller.
		/// </summary>
		public static global::Com.Google.Ads.Interactivemedia.V3.Api.IStreamRequest GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<Com.Google.Ads.Interactivemedia.V3.Api.IStreamRequest> (handle, transfer);
		}

		/// <summary>
		/// Evaluated as the argument to the base constructor, so a handle whose object is not a
		/// StreamRequest is rejected with InvalidCastException before any wrapper state exists. The
		/// message names the object's real Java class next to the expected interface name.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.google.ads.interactivemedia.v3.api.StreamRequest"));
			return handle;
		}

		/// <summary>
		/// Releases the class reference before the base class releases the object handle.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			// The zero check and the reset that follows mean a second Dispose call skips
			// DeleteGlobalRef instead of deleting the same global reference twice.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// Validate runs first through the base call, so by the time this body runs Handle is known
		/// to be a StreamRequest.
		/// </summary>
		public IStreamRequestInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass gives a local reference, which is only valid inside the current JNI
			// frame. It is promoted to a global reference so it stays usable for the wrapper's
			// lifetime, and the local reference is then deleted so the frame does not accumulate
			// it.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Cached delegate for the Java-to-managed getter callback. It stays null until its factory
		/// is first asked for it, and later requests return the same instance.
		/// </summary>
		static Delegate cb_getAdTagParameters;
#pragma warning disable 0169
		static Delegate GetGetAdTagParametersHandler ()
		{
			if (cb_getAdTagParameters == null)
				cb_getAdTagParameters = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetAdTagParameters);
			return cb_getAdTagParameters;
		}

		/// <summary>
		/// Entry point for a call made from Java. jnienv is the calling thread's JNI environment
		/// and native__this is the Java object being called on.
		/// </summary>
		static IntPtr n_GetAdTagParameters (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer because the Java caller still owns native__this. Looking up the
			// managed peer must not take over or release that reference.
			global::Com.Google.Ads.Interactivemedia.V3.Api.IStreamRequest __this = global::Java.Lang.Object.GetObject<Com.Google.Ads.Interactivemedia.V3.Api.IStreamRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Reads the managed dictionary and returns a new local reference to a Java map, which
			// becomes the Java method's return value.
			return JavaDictionary<string, string>.ToLocalJniHandle (__this.AdTagParameters);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for the setter callback, built lazily in the same way as the getter
		/// delegate.
		/// </summary>
		static Delegate cb_setAdTagParameters_Ljava_util_Map_;
#pragma warning disable 0169
		static Delegate GetSetAdTagParameters_Ljava_util_Map_Handler ()
		{
			if (cb_setAdTagParameters_Ljava_util_Map_ == null)
				cb_setAdTagParameters_Ljava_util_Map_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetAdTagParameters_Ljava_util_Map_);
			return cb_setAdTagParameters_Ljava_util_Map_;
		}

		/// <summary>
		/// Java passes the new map as native_p0. It is wrapped as a managed IDictionary without
		/// taking ownership and then assigned to the managed property.
		/// </summary>
		static void n_SetAdTagParameters_Ljava_util_Map_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Google.Ads.Interactivemedia.V3.Api.IStreamRequest __this = global::Java.Lang.Object.GetObject<Com.Google.Ads.Interactivemedia.V3.Api.IStreamRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The null-forgiving operator only quiets the nullable warning. It does not check the
			// incoming map.
			global::System.Collections.Generic.IDictionary<string, string> p0 = JavaDictionary<string, string>.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.AdTagParameters = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Per-instance method ID caches. Zero means not yet looked up; each is filled on its
		/// accessor's first use and reused afterwards.
		/// </summary>
		IntPtr id_getAdTagParameters;
		IntPtr id_setAdTagParameters_Ljava_util_Map_;
		/// <summary>
		/// Getter and setter both go through the Java getAdTagParameters and setAdTagParameters
		/// methods, which take and return java.util.Map.
		/// </summary>
		public unsafe global::System.Collections.Generic.IDictionary<string, string> AdTagParameters {
			get {
				// The method ID is resolved against class_ref with the JNI descriptor
				// "()Ljava/util/Map;", meaning no arguments and a Map result.
				if (id_getAdTagParameters == IntPtr.Zero)
					id_getAdTagParameters = JNIEnv.GetMethodID (class_ref, "getAdTagParameters", "()Ljava/util/Map;");
				// TransferLocalRef hands the local reference returned by CallObjectMethod to the
				// dictionary wrapper, so this getter does not delete it itself.
				return JavaDictionary<string, string>.FromJniHandle (JNIEnv.CallObjectMethod  (Handle, id_getAdTagParameters), JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (id_setAdTagParameters_Ljava_util_Map_ == IntPtr.Zero)
					id_setAdTagParameters_Ljava_util_Map_ = JNIEnv.GetMethodID (class_ref, "setAdTagParameters", "(Ljava/util/Map;)V");
				// Builds a Java map from the managed dictionary and returns a local reference that
				// this setter owns.
				IntPtr native_value = JavaDictionary<string, string>.ToLocalJniHandle (value);
				// One JValue slot on the stack holds the single argument. It only needs to live
				// until CallVoidMethod returns, and that call is synchronous.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_value);
				JNIEnv.CallVoidMethod (Handle, id_setAdTagParameters_Ljava_util_Map_, __args);
				// Deleting the local reference after the call frees only this frame's handle. If
				// the Java side stored the map, its own reference keeps the map alive.
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		/// <summary>
		/// Delegate cache for the ApiKey getter callback. ApiKey has a getter only, so it has no
		/// setter callback or setter method ID.
		/// </summary>
		static Delegate cb_getApiKey;
#pragma warning disable 0169
		static Delegate GetGetApiKeyHandler ()
		{
			if (cb_getApiKey == null)
				cb_getApiKey = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetApiKey);
			return cb_getApiKey;
		}

		/// <summary>
		/// Converts the managed string to a new Java string and returns its local reference to the
		/// Java caller.
		/// </summary>
		static IntPtr n_GetApiKey (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Ads.Interactivemedia.V3.Api.IStreamRequest __this = global::Java.Lang.Object.GetObject<Com.Google.Ads.Interactivemedia.V3.Api.IStreamRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.ApiKey);
		}
#pragma warning restore 0169

		IntPtr id_getApiKey;
		/// <summary>
		/// Read-only in this binding. The Java interface exposes only getApiKey here.
		/// </summary>
		public unsafe string ApiKey {
			get {
				if (id_getApiKey == IntPtr.Zero)
					id_getApiKey = JNIEnv.GetMethodID (class_ref, "getApiKey", "()Ljava/lang/String;");
				// GetString with TransferLocalRef copies the Java string into a managed string and
				// takes over the returned local reference.
				return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getApiKey), JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getAssetKey;
#pragma warning disable 0169
		static Delegate GetGetAssetKeyHandler ()
		{
			if (cb_getAssetKey == null)
				cb_getAssetKey = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetAssetKey);
			return cb_getAssetKey;
		}

		static IntPtr n_GetAssetKey (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Ads.Interactivemedia.V3.Api.IStreamRequest __this = global::Java.Lang.Object.GetObject<Com.Google.Ads.Interactivemedia.V3.Api.IStreamRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.AssetKey);
		}
#pragma warning restore 0169

		IntPtr id_getAssetKey;
		/// <summary>
		/// Read-only wrapper over getAssetKey, following the same lookup-then-call pattern as
		/// ApiKey.
		/// </summary>
		public unsafe string AssetKey {
			get {
				if (id_getAssetKey == IntPtr.Zero)
					id_getAssetKey = JNIEnv.GetMethodID (class_ref, "getAssetKey", "()Ljava/lang/String;");
				// The returned Java string's local reference is handed to GetString and not
				// deleted here.
				return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getAssetKey), JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getAuthToken;
#pragma warning disable 0169
		static Delegate GetGetAuthTokenHandler ()
		{
			if (cb_getAuthToken == null)
				cb_getAuthToken = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetAuthToken);
			return cb_getAuthToken;
		}

		static IntPtr n_GetAuthToken (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Ads.Interactivemedia.V3.Api.IStreamRequest __this = global::Java.Lang.Object.GetObject<Com.Google.Ads.Interactivemedia.V3.Api.IStreamRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.AuthToken);
		}
#pragma warning restore 0169

		static Delegate cb_setAuthToken_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetAuthToken_Ljava_lang_String_Handler ()
		{
			if (cb_setAuthToken_Ljava_lang_String_ == null)
				cb_setAuthToken_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetAuthToken_Ljava_lang_String_);
			return cb_setAuthToken_Ljava_lang_String_;
		}

		/// <summary>
		/// The incoming Java string is converted without taking ownership because the Java caller
		/// still holds native_p0.
		/// </summary>
		static void n_SetAuthToken_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Google.Ads.Interactivemedia.V3.Api.IStreamRequest __this = global::Java.Lang.Object.GetObject<Com.Google.Ads.Interactivemedia.V3.Api.IStreamRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Declared nullable, so a Java null passed for the token is forwarded to the managed
			// setter as is.
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.AuthToken = p0;
		}
#pragma warning restore 0169

		IntPtr id_getAuthToken;
		IntPtr id_setAuthToken_Ljava_lang_String_;
		/// <summary>
		/// Nullable both ways, unlike the read-only string properties above, which are declared
		/// non-nullable.
		/// </summary>
		public unsafe string? AuthToken {
			get {
				if (id_getAuthToken == IntPtr.Zero)
					id_getAuthToken = JNIEnv.GetMethodID (class_ref, "getAuthToken", "()Ljava/lang/String;");
				return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getAuthToken), JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (id_setAuthToken_Ljava_lang_String_ == IntPtr.Zero)
					id_setAuthToken_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setAuthToken", "(Ljava/lang/String;)V");
				// NewString creates a local reference owned by this setter. DeleteLocalRef after
				// the call releases it.
				IntPtr native_value = JNIEnv.NewString (value);
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_value);
				// The descriptor "(Ljava/lang/String;)V" looked up above means one String argument
				// and a void return, matching the single JValue slot.
				JNIEnv.CallVoidMethod (Handle, id_setAuthToken_Ljava_lang_String_, __args);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		static Delegate cb_getContentSourceId;
#pragma warning disable 0169
		static Delegate GetGetContentSourceIdHandler ()
		{
			if (cb_getContentSourceId == null)
				cb_getContentSourceId = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetContentSourceId);
			return cb_getContentSourceId;
		}

		static IntPtr n_GetContentSourceId (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Ads.Interactivemedia.V3.Api.IStreamRequest __this = global::Java.Lang.Object.GetObject<Com.Google.Ads.Interactivemedia.V3.Api.IStreamRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.ContentSourceId);
		}
#pragma warning restore 0169

		IntPtr id_getContentSourceId;
		/// <summary>
		/// Read-only wrapper over getContentSourceId.
		/// </summary>
		public unsafe string ContentSourceId {
			get {
				if (id_getContentSourceId == IntPtr.Zero)
					id_getContentSourceId = JNIEnv.GetMethodID (class_ref, "getContentSourceId", "()Ljava/lang/String;");
				return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getContentSourceId), JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getContentUrl;
#pragma warning disable 0169
		static Delegate GetGetContentUrlHandler ()
		{
			if (cb_getContentUrl == null)
				cb_getContentUrl = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetContentUrl);
			return cb_getContentUrl;
		}

		static IntPtr n_GetContentUrl (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Ads.Interactivemedia.V3.Api.IStreamRequest __this = global::Java.Lang.Object.GetObject<Com.Google.Ads.Interactivemedia.V3.Api.IStreamRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.ContentUrl);
		}
#pragma warning restore 0169

		static Delegate cb_setContentUrl_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetContentUrl_Ljava_lang_String_Handler ()
		{
			if (cb_setContentUrl_Ljava_lang_String_ == null)
				cb_setContentUrl_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetContentUrl_Ljava_lang_String_);
			return cb_setContentUrl_Ljava_lang_String_;
		}

		static void n_SetContentUrl_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Google.Ads.Interactivemedia.V3.Api.IStreamRequest __this = global::Java.Lang.Object.GetObject<Com.Google.Ads.Interactivemedia.V3.Api.IStreamRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Unlike the nullable string callbacks, this one declares its converted value
			// non-nullable and uses the null-forgiving operator.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.ContentUrl = p0;
		}
#pragma warning restore 0169

		IntPtr id_getContentUrl;
		IntPtr id_setContentUrl_Ljava_lang_String_;
		/// <summary>
		/// Read-write string property. The setter follows the same create, call and delete sequence
		/// as AuthToken.
		/// </summary>
		public unsafe string ContentUrl {
			get {
				if (id_getContentUrl == IntPtr.Zero)
					id_getContentUrl = JNIEnv.GetMethodID (class_ref, "getContentUrl", "()Ljava/lang/String;");
				return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getContentUrl), JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (id_setContentUrl_Ljava_lang_String_ == IntPtr.Zero)
					id_setContentUrl_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setContentUrl", "(Ljava/lang/String;)V");
				// Local reference created here and released after CallVoidMethod.
				IntPtr native_value = JNIEnv.NewString (value);
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_value);
				JNIEnv.CallVoidMethod (Handle, id_setContentUrl_Ljava_lang_String_, __args);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		static Delegate cb_getForcedExperimentId;
#pragma warning disable 0169
		static Delegate GetGetForcedExperimentIdHandler ()
		{
			if (cb_getForcedExperimentId == null)
				cb_getForcedExperimentId = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetForcedExperimentId);
			return cb_getForcedExperimentId;
		}

		/// <summary>
		/// The Java Integer wrapper is returned as a local JNI handle through ToLocalJniHandle.
		/// </summary>
		static IntPtr n_GetForcedExperimentId (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Ads.Interactivemedia.V3.Api.IStreamRequest __this = global::Java.Lang.Object.GetObject<Com.Google.Ads.Interactivemedia.V3.Api.IStreamRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.ForcedExperimentId);
		}
#pragma warning restore 0169

		IntPtr id_getForcedExperimentId;
		/// <summary>
		/// Getter only. The value is changed through the separate ForceExperimentId method at the
		/// end of this class, because the Java interface names that call forceExperimentId rather
		/// than a setter.
		/// </summary>
		public unsafe global::Java.Lang.Integer ForcedExperimentId {
			get {
				if (id_getForcedExperimentId == IntPtr.Zero)
					id_getForcedExperimentId = JNIEnv.GetMethodID (class_ref, "getForcedExperimentId", "()Ljava/lang/Integer;");
				// The result is wrapped as a Java.Lang.Integer peer, so a caller gets a boxed Java
				// integer, not an int, and the type allows a missing value.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Integer> (JNIEnv.CallObjectMethod  (Handle, id_getForcedExperimentId), JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getFormat;
#pragma warning disable 0169
		static Delegate GetGetFormatHandler ()
		{
			if (cb_getFormat == null)
				cb_getFormat = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetFormat);
			return cb_getFormat;
		}

		static IntPtr n_GetFormat (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Ads.Interactivemedia.V3.Api.IStreamRequest __this = global::Java.Lang.Object.GetObject<Com.Google.Ads.Interactivemedia.V3.Api.IStreamRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Format);
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate cache for the Format setter callback. The name encodes the JNI signature of the
		/// nested StreamFormat parameter.
		/// </summary>
		static Delegate cb_setFormat_Lcom_google_ads_interactivemedia_v3_api_StreamRequest_StreamFormat_;
#pragma warning disable 0169
		static Delegate GetSetFormat_Lcom_google_ads_interactivemedia_v3_api_StreamRequest_StreamFormat_Handler ()
		{
			if (cb_setFormat_Lcom_google_ads_interactivemedia_v3_api_StreamRequest_StreamFormat_ == null)
				cb_setFormat_Lcom_google_ads_interactivemedia_v3_api_StreamRequest_StreamFormat_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetFormat_Lcom_google_ads_interactivemedia_v3_api_StreamRequest_StreamFormat_);
			return cb_setFormat_Lcom_google_ads_interactivemedia_v3_api_StreamRequest_StreamFormat_;
		}

		static void n_SetFormat_Lcom_google_ads_interactivemedia_v3_api_StreamRequest_StreamFormat_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Google.Ads.Interactivemedia.V3.Api.IStreamRequest __this = global::Java.Lang.Object.GetObject<Com.Google.Ads.Interactivemedia.V3.Api.IStreamRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the incoming StreamFormat object without taking ownership and forwards it to
			// the managed setter.
			global::Com.Google.Ads.Interactivemedia.V3.Api.StreamRequestStreamFormat? p0 = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Interactivemedia.V3.Api.StreamRequestStreamFormat> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.Format = p0;
		}
#pragma warning restore 0169

		IntPtr id_getFormat;
		IntPtr id_setFormat_Lcom_google_ads_interactivemedia_v3_api_StreamRequest_StreamFormat_;
		/// <summary>
		/// The property type is a Java object wrapper, so its setter passes an existing handle
		/// rather than creating a new reference.
		/// </summary>
		public unsafe global::Com.Google.Ads.Interactivemedia.V3.Api.StreamRequestStreamFormat? Format {
			get {
				if (id_getFormat == IntPtr.Zero)
					id_getFormat = JNIEnv.GetMethodID (class_ref, "getFormat", "()Lcom/google/ads/interactivemedia/v3/api/StreamRequest$StreamFormat;");
				return global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Interactivemedia.V3.Api.StreamRequestStreamFormat> (JNIEnv.CallObjectMethod  (Handle, id_getFormat), JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (id_setFormat_Lcom_google_ads_interactivemedia_v3_api_StreamRequest_StreamFormat_ == IntPtr.Zero)
					id_setFormat_Lcom_google_ads_interactivemedia_v3_api_StreamRequest_StreamFormat_ = JNIEnv.GetMethodID (class_ref, "setFormat", "(Lcom/google/ads/interactivemedia/v3/api/StreamRequest$StreamFormat;)V");
				JValue* __args = stackalloc JValue [1];
				// A null value becomes IntPtr.Zero, which JNI passes to Java as null. Otherwise
				// the wrapper's own Handle is passed, and because this setter made no new
				// reference it has nothing to delete afterwards.
				__args [0] = new JValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				JNIEnv.CallVoidMethod (Handle, id_setFormat_Lcom_google_ads_interactivemedia_v3_api_StreamRequest_StreamFormat_, __args);
			}
		}

		static Delegate cb_getManifestSuffix;
#pragma warning disable 0169
		static Delegate GetGetManifestSuffixHandler ()
		{
			if (cb_getManifestSuffix == null)
				cb_getManifestSuffix = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetManifestSuffix);
			return cb_getManifestSuffix;
		}

		static IntPtr n_GetManifestSuffix (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Ads.Interactivemedia.V3.Api.IStreamRequest __this = global::Java.Lang.Object.GetObject<Com.Google.Ads.Interactivemedia.V3.Api.IStreamRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.ManifestSuffix);
		}
#pragma warning restore 0169

		static Delegate cb_setManifestSuffix_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetManifestSuffix_Ljava_lang_String_Handler ()
		{
			if (cb_setManifestSuffix_Ljava_lang_String_ == null)
				cb_setManifestSuffix_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetManifestSuffix_Ljava_lang_String_);
			return cb_setManifestSuffix_Ljava_lang_String_;
		}

		static void n_SetManifestSuffix_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Google.Ads.Interactivemedia.V3.Api.IStreamRequest __this = global::Java.Lang.Object.GetObject<Com.Google.Ads.Interactivemedia.V3.Api.IStreamRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.ManifestSuffix = p0;
		}
#pragma warning restore 0169

		IntPtr id_getManifestSuffix;
		IntPtr id_setManifestSuffix_Ljava_lang_String_;
		/// <summary>
		/// Nullable read-write string. Its getter and setter follow the same pattern as AuthToken.
		/// </summary>
		public unsafe string? ManifestSuffix {
			get {
				if (id_getManifestSuffix == IntPtr.Zero)
					id_getManifestSuffix = JNIEnv.GetMethodID (class_ref, "getManifestSuffix", "()Ljava/lang/String;");
				return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getManifestSuffix), JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (id_setManifestSuffix_Ljava_lang_String_ == IntPtr.Zero)
					id_setManifestSuffix_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setManifestSuffix", "(Ljava/lang/String;)V");
				// Local Java string owned by this setter and released right after the call.
				IntPtr native_value = JNIEnv.NewString (value);
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_value);
				JNIEnv.CallVoidMethod (Handle, id_setManifestSuffix_Ljava_lang_String_, __args);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		static Delegate cb_getStreamActivityMonitorId;
#pragma warning disable 0169
		static Delegate GetGetStreamActivityMonitorIdHandler ()
		{
			if (cb_getStreamActivityMonitorId == null)
				cb_getStreamActivityMonitorId = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetStreamActivityMonitorId);
			return cb_getStreamActivityMonitorId;
		}

		/// <summary>
		/// Same string return path as the other string getter callbacks.
		/// </summary>
		static IntPtr n_GetStreamActivityMonitorId (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Ads.Interactivemedia.V3.Api.IStreamRequest __this = global::Java.Lang.Object.GetObject<Com.Google.Ads.Interactivemedia.V3.Api.IStreamRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.StreamActivityMonitorId);
		}
#pragma warning restore 0169

		static Delegate cb_setStreamActivityMonitorId_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetStreamActivityMonitorId_Ljava_lang_String_Handler ()
		{
			if (cb_setStreamActivityMonitorId_Ljava_lang_String_ == null)
				cb_setStreamActivityMonitorId_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetStreamActivityMonitorId_Ljava_lang_String_);
			return cb_setStreamActivityMonitorId_Ljava_lang_String_;
		}

		static void n_SetStreamActivityMonitorId_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Google.Ads.Interactivemedia.V3.Api.IStreamRequest __this = global::Java.Lang.Object.GetObject<Com.Google.Ads.Interactivemedia.V3.Api.IStreamRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.StreamActivityMonitorId = p0;
		}
#pragma warning restore 0169

		IntPtr id_getStreamActivityMonitorId;
		IntPtr id_setStreamActivityMonitorId_Ljava_lang_String_;
		/// <summary>
		/// Nullable read-write string property, with the setter releasing its temporary Java string
		/// after the call.
		/// </summary>
		public unsafe string? StreamActivityMonitorId {
			get {
				if (id_getStreamActivityMonitorId == IntPtr.Zero)
					id_getStreamActivityMonitorId = JNIEnv.GetMethodID (class_ref, "getStreamActivityMonitorId", "()Ljava/lang/String;");
				return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getStreamActivityMonitorId), JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (id_setStreamActivityMonitorId_Ljava_lang_String_ == IntPtr.Zero)
					id_setStreamActivityMonitorId_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setStreamActivityMonitorId", "(Ljava/lang/String;)V");
				// NewString creates the local reference, and DeleteLocalRef after the call
				// releases it.
				IntPtr native_value = JNIEnv.NewString (value);
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_value);
				JNIEnv.CallVoidMethod (Handle, id_setStreamActivityMonitorId_Ljava_lang_String_, __args);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		static Delegate cb_getUseQAStreamBaseUrl;
#pragma warning disable 0169
		static Delegate GetGetUseQAStreamBaseUrlHandler ()
		{
			if (cb_getUseQAStreamBaseUrl == null)
				cb_getUseQAStreamBaseUrl = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetUseQAStreamBaseUrl);
			return cb_getUseQAStreamBaseUrl;
		}

		/// <summary>
		/// Returns the managed Java.Lang.Boolean as a local JNI handle to the Java caller.
		/// </summary>
		static IntPtr n_GetUseQAStreamBaseUrl (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Ads.Interactivemedia.V3.Api.IStreamRequest __this = global::Java.Lang.Object.GetObject<Com.Google.Ads.Interactivemedia.V3.Api.IStreamRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.UseQAStreamBaseUrl);
		}
#pragma warning restore 0169

		static Delegate cb_setUseQAStreamBaseUrl_Ljava_lang_Boolean_;
#pragma warning disable 0169
		static Delegate GetSetUseQAStreamBaseUrl_Ljava_lang_Boolean_Handler ()
		{
			if (cb_setUseQAStreamBaseUrl_Ljava_lang_Boolean_ == null)
				cb_setUseQAStreamBaseUrl_Ljava_lang_Boolean_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetUseQAStreamBaseUrl_Ljava_lang_Boolean_);
			return cb_setUseQAStreamBaseUrl_Ljava_lang_Boolean_;
		}

		static void n_SetUseQAStreamBaseUrl_Ljava_lang_Boolean_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Google.Ads.Interactivemedia.V3.Api.IStreamRequest __this = global::Java.Lang.Object.GetObject<Com.Google.Ads.Interactivemedia.V3.Api.IStreamRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The parameter is a boxed Java Boolean, so Java null arrives as a null managed
			// wrapper and is assigned without any null check.
			global::Java.Lang.Boolean? p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Boolean> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.UseQAStreamBaseUrl = p0;
		}
#pragma warning restore 0169

		IntPtr id_getUseQAStreamBaseUrl;
		IntPtr id_setUseQAStreamBaseUrl_Ljava_lang_Boolean_;
		/// <summary>
		/// Typed as a boxed Java Boolean, not bool, so the property can hold null in addition to
		/// true and false.
		/// </summary>
		public unsafe global::Java.Lang.Boolean? UseQAStreamBaseUrl {
			get {
				if (id_getUseQAStreamBaseUrl == IntPtr.Zero)
					id_getUseQAStreamBaseUrl = JNIEnv.GetMethodID (class_ref, "getUseQAStreamBaseUrl", "()Ljava/lang/Boolean;");
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Boolean> (JNIEnv.CallObjectMethod  (Handle, id_getUseQAStreamBaseUrl), JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (id_setUseQAStreamBaseUrl_Ljava_lang_Boolean_ == IntPtr.Zero)
					id_setUseQAStreamBaseUrl_Ljava_lang_Boolean_ = JNIEnv.GetMethodID (class_ref, "setUseQAStreamBaseUrl", "(Ljava/lang/Boolean;)V");
				JValue* __args = stackalloc JValue [1];
				// As with Format, the wrapper's existing Handle is passed, or IntPtr.Zero for
				// null, so no local reference needs cleanup.
				__args [0] = new JValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				JNIEnv.CallVoidMethod (Handle, id_setUseQAStreamBaseUrl_Ljava_lang_Boolean_, __args);
			}
		}

		static Delegate cb_getUserRequestContext;
#pragma warning disable 0169
		static Delegate GetGetUserRequestContextHandler ()
		{
			if (cb_getUserRequestContext == null)
				cb_getUserRequestContext = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetUserRequestContext);
			return cb_getUserRequestContext;
		}

		static IntPtr n_GetUserRequestContext (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Ads.Interactivemedia.V3.Api.IStreamRequest __this = global::Java.Lang.Object.GetObject<Com.Google.Ads.Interactivemedia.V3.Api.IStreamRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Returns whatever Java object the managed property holds, as a local JNI handle.
			return JNIEnv.ToLocalJniHandle (__this.UserRequestContext);
		}
#pragma warning restore 0169

		static Delegate cb_setUserRequestContext_Ljava_lang_Object_;
#pragma warning disable 0169
		static Delegate GetSetUserRequestContext_Ljava_lang_Object_Handler ()
		{
			if (cb_setUserRequestContext_Ljava_lang_Object_ == null)
				cb_setUserRequestContext_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetUserRequestContext_Ljava_lang_Object_);
			return cb_setUserRequestContext_Ljava_lang_Object_;
		}

		static void n_SetUserRequestContext_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Google.Ads.Interactivemedia.V3.Api.IStreamRequest __this = global::Java.Lang.Object.GetObject<Com.Google.Ads.Interactivemedia.V3.Api.IStreamRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Accepts any Java object. The null-forgiving operator hides the nullable warning and
			// does not reject null.
			global::Java.Lang.Object p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.UserRequestContext = p0;
		}
#pragma warning restore 0169

		IntPtr id_getUserRequestContext;
		IntPtr id_setUserRequestContext_Ljava_lang_Object_;
		/// <summary>
		/// Holds an arbitrary Java object. The getter wraps the result as the general
		/// Java.Lang.Object peer, not a more specific type.
		/// </summary>
		public unsafe global::Java.Lang.Object? UserRequestContext {
			get {
				if (id_getUserRequestContext == IntPtr.Zero)
					id_getUserRequestContext = JNIEnv.GetMethodID (class_ref, "getUserRequestContext", "()Ljava/lang/Object;");
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (JNIEnv.CallObjectMethod  (Handle, id_getUserRequestContext), JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (id_setUserRequestContext_Ljava_lang_Object_ == IntPtr.Zero)
					id_setUserRequestContext_Ljava_lang_Object_ = JNIEnv.GetMethodID (class_ref, "setUserRequestContext", "(Ljava/lang/Object;)V");
				JValue* __args = stackalloc JValue [1];
				// A null context is passed as a JNI null. Otherwise the wrapper's existing handle
				// is passed and not deleted, because this setter did not create it.
				__args [0] = new JValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				JNIEnv.CallVoidMethod (Handle, id_setUserRequestContext_Ljava_lang_Object_, __args);
			}
		}

		static Delegate cb_getVideoId;
#pragma warning disable 0169
		static Delegate GetGetVideoIdHandler ()
		{
			if (cb_getVideoId == null)
				cb_getVideoId = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetVideoId);
			return cb_getVideoId;
		}

		static IntPtr n_GetVideoId (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Ads.Interactivemedia.V3.Api.IStreamRequest __this = global::Java.Lang.Object.GetObject<Com.Google.Ads.Interactivemedia.V3.Api.IStreamRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.VideoId);
		}
#pragma warning restore 0169

		IntPtr id_getVideoId;
		/// <summary>
		/// Read-only wrapper over getVideoId.
		/// </summary>
		public unsafe string VideoId {
			get {
				if (id_getVideoId == IntPtr.Zero)
					id_getVideoId = JNIEnv.GetMethodID (class_ref, "getVideoId", "()Ljava/lang/String;");
				// GetString takes over the returned local reference and copies the value into a
				// managed string.
				return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getVideoId), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Delegate cache for the callback that routes Java calls of forceExperimentId to the
		/// managed method.
		/// </summary>
		static Delegate cb_forceExperimentId_Ljava_lang_Integer_;
#pragma warning disable 0169
		static Delegate GetForceExperimentId_Ljava_lang_Integer_Handler ()
		{
			if (cb_forceExperimentId_Ljava_lang_Integer_ == null)
				cb_forceExperimentId_Ljava_lang_Integer_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_ForceExperimentId_Ljava_lang_Integer_);
			return cb_forceExperimentId_Ljava_lang_Integer_;
		}

		/// <summary>
		/// Forwards a Java forceExperimentId call to the managed peer's ForceExperimentId with the
		/// wrapped Integer argument.
		/// </summary>
		static void n_ForceExperimentId_Ljava_lang_Integer_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Google.Ads.Interactivemedia.V3.Api.IStreamRequest __this = global::Java.Lang.Object.GetObject<Com.Google.Ads.Interactivemedia.V3.Api.IStreamRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Java null becomes a null Integer wrapper. The null-forgiving operator only
			// suppresses the warning.
			global::Java.Lang.Integer? p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Integer> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.ForceExperimentId (p0);
		}
#pragma warning restore 0169

		IntPtr id_forceExperimentId_Ljava_lang_Integer_;
		/// <summary>
		/// The only plain method in the wrapper. It sets the value that the ForcedExperimentId
		/// getter reads back on the Java side.
		/// </summary>
		public unsafe void ForceExperimentId (global::Java.Lang.Integer? p0)
		{
			// Resolved lazily like the property accessors, using the descriptor for one Integer
			// argument and no return value.
			if (id_forceExperimentId_Ljava_lang_Integer_ == IntPtr.Zero)
				id_forceExperimentId_Ljava_lang_Integer_ = JNIEnv.GetMethodID (class_ref, "forceExperimentId", "(Ljava/lang/Integer;)V");
			JValue* __args = stackalloc JValue [1];
			// A null argument is sent as a JNI null. Otherwise the existing Integer wrapper's
			// handle is passed, so there is no local reference to delete after the call.
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod  (Handle, id_forceExperimentId_Ljava_lang_Integer_, __args);
		}

	}
}
