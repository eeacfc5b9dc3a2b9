/*
 * Wraps a Java object that implements the StreamManager interface so managed code can call its
 * methods through JNI, and supplies callbacks for the opposite direction. The constructor rejects
 * handles of other Java types, then keeps a global reference to the object's runtime class. Each
 * property or method looks up its Java method ID against that class on first use, caches it in an
 * id_ field, and converts arguments and results between managed and Java forms. Each static cb_
 * field and handler getter builds a delegate around an n_ method on first use; when Java calls in,
 * that method finds the managed IStreamManager peer and forwards to the matching member. Dispose
 * deletes the class reference, so any method lookup that has not yet run would then use a zero
 * class handle.
 */
using System.Collections.Generic;
using Android.Runtime;
using Com.Google.Ads.Interactivemedia.V3.Api.Player;
using Java.Interop;

namespace Com.Google.Ads.Interactivemedia.V3.Api
{
    /// <summary>
    /// Binds this type to the Java StreamManager interface name. DoNotGenerateAcw stops the Android
    /// build from emitting a Java callable wrapper for it, so instances only wrap Java objects
    /// passed in by handle.
    /// </summary>
    [Register ("com/google/ads/interactivemedia/v3/api/StreamManager", DoNotGenerateAcw = true)]
    internal class IStreamManagerInvoker : Java.Lang.Object, IStreamManager, IBaseManager, IAdProgressProvider
    {
        /// <summary>
        /// Shared per-type JNI metadata keyed by the Java interface name. Its JniPeerType supplies
        /// the interface class that Validate checks against, and its ManagedPeerType backs
        /// ThresholdType.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/google/ads/interactivemedia/v3/api/StreamManager", typeof (IStreamManagerInvoker));

        /// <summary>
        /// Handle of the StreamManager interface class itself, not of any implementing class. It is
        /// used only for the instance-of check in Validate.
        /// </summary>
        static global::System.IntPtr java_class_ref {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        /// <summary>
        /// Exposes the shared per-type metadata to the Java.Lang.Object base.
        /// </summary>
        public override JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        /// <summary>
        /// Returns the per-instance class of the wrapped object rather than the interface class. It
        /// reads IntPtr.Zero once Dispose has run.
        /// </summary>
        protected override global::System.IntPtr ThresholdClass {
            get { return class_ref; }
        }

        /// <summary>
        /// Reports the managed type registered with _members, which is this invoker type.
        /// </summary>
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Global reference to the concrete Java class of the wrapped object, set once in the
        /// constructor. Every method ID below is resolved against it, and Dispose deletes and
        /// zeroes it.
        /// </summary>
        global::System.IntPtr class_ref;

        /// <summary>
        /// Returns the managed peer for a Java handle, typed as IStreamManager. The transfer
        /// argument decides how the handle is owned afterwards, as in Java.Lang.Object.GetObject.
        /// </summary>
        public static IStreamManager GetObject (global::System.IntPtr handle, JniHandleOwnership transfer)
        {
            return Java.Lang.Object.GetObject<IStreamManager> (handle, transfer);
        }

        /// <summary>
        /// Runs inside the constructor's base-call argument, so a handle of the wrong Java type is
        /// rejected before the base constructor takes ownership of it.
        /// </summary>
        static global::System.IntPtr Validate (global::System.IntPtr handle)
        {
            // For example, a handle to a java.lang.String fails this check and throws
            // InvalidCastException naming java.lang.String and the StreamManager interface.
            if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
                throw new global::System.InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
                            JNIEnv.GetClassNameFromInstance (handle), "com.google.ads.interactivemedia.v3.api.StreamManager"));
            // The handle is returned unchanged so it can flow straight into the base constructor.
            return handle;
        }

        /// <summary>
        /// Releases the class reference first, then lets the base dispose handle the wrapped
        /// object's own reference.
        /// </summary>
        protected override void Dispose (bool disposing)
        {
            // The zero check, together with the reset on the next line, makes a second Dispose
            // call skip the delete instead of freeing the same global reference twice.
            if (class_ref != global::System.IntPtr.Zero)
                JNIEnv.DeleteGlobalRef (class_ref);
            class_ref = global::System.IntPtr.Zero;
            base.Dispose (disposing);
        }

        /// <summary>
        /// The handle is validated before the base constructor runs. The class lookup in the body
        /// depends on the base having already set Handle.
        /// </summary>
        public IStreamManagerInvoker (global::System.IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
        {
            // GetObjectClass returns the runtime class, which may be any implementation of the
            // interface.
            global::System.IntPtr local_ref = JNIEnv.GetObjectClass (((Java.Lang.Object) this).Handle);
            // The class is promoted to a global reference because local references expire when the
            // current JNI frame returns, and method IDs are looked up against this class on later
            // calls.
            class_ref = JNIEnv.NewGlobalRef (local_ref);
            // The local reference is no longer needed once the global one exists. Deleting it
            // keeps the JNI local reference table from filling.
            JNIEnv.DeleteLocalRef (local_ref);
        }

        /// <summary>
        /// Cached delegate for the getCuePoints callback. It stays null until its handler getter
        /// first runs and is reused from then on.
        /// </summary>
        static global::System.Delegate cb_getCuePoints;
        /// <summary>
        /// Builds the delegate on first use. The delegate type name encodes the native signature:
        /// PP is the JNIEnv and this pointers, and the part after the underscore is the return
        /// kind, here L for an object reference. The other handlers follow the same scheme: PPD_D
        /// takes a double and returns a double, PPL_V takes a reference and returns nothing, and
        /// PP_Z returns a boolean.
        /// </summary>
        static global::System.Delegate GetGetCuePointsHandler ()
        {
            if (cb_getCuePoints == null)
                cb_getCuePoints = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetCuePoints));
            return cb_getCuePoints;
        }

        /// <summary>
        /// Entry point when Java calls getCuePoints on a managed implementation. It finds the
        /// managed peer for native__this without taking over Java's reference, reads CuePoints, and
        /// hands the list back to Java.
        /// </summary>
        static global::System.IntPtr n_GetCuePoints (global::System.IntPtr jnienv, global::System.IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<IStreamManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Converts the managed list into a java.util.List local reference that is returned to
            // the Java caller.
            return JavaList<ICuePoint>.ToLocalJniHandle (__this.CuePoints);
        }

        /// <summary>
        /// Cached jmethodID, where IntPtr.Zero means not yet resolved. The first access pays for
        /// the GetMethodID lookup and later ones reuse the result. The same zero-means-unresolved
        /// rule holds for every id_ field below.
        /// </summary>
        global::System.IntPtr id_getCuePoints;
        /// <summary>
        /// Each read makes a fresh Java call and wraps a fresh result; nothing is cached except the
        /// method ID.
        /// </summary>
        public IList<ICuePoint> CuePoints {
            get {
                // Methods are found by name plus JNI descriptor. Here ()Ljava/util/List; means no
                // parameters and a java.util.List result, so both the name and the descriptor must
                // match the Java interface exactly.
                if (id_getCuePoints == global::System.IntPtr.Zero)
                    id_getCuePoints = JNIEnv.GetMethodID (class_ref, "getCuePoints", "()Ljava/util/List;");
                // TransferLocalRef hands the returned local reference to the JavaList wrapper,
                // which becomes responsible for it.
                return JavaList<ICuePoint>.FromJniHandle (JNIEnv.CallObjectMethod (((Java.Lang.Object) this).Handle, id_getCuePoints), JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Uses the same on-demand delegate pattern as cb_getCuePoints, here for getStreamId.
        /// </summary>
        static global::System.Delegate cb_getStreamId;
        static global::System.Delegate GetGetStreamIdHandler ()
        {
            if (cb_getStreamId == null)
                cb_getStreamId = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetStreamId));
            return cb_getStreamId;
        }

        /// <summary>
        /// Java-to-managed path for getStreamId. The managed string is returned to Java as a new
        /// Java string local reference.
        /// </summary>
        static global::System.IntPtr n_GetStreamId (global::System.IntPtr jnienv, global::System.IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<IStreamManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.NewString (__this.StreamId);
        }

        global::System.IntPtr id_getStreamId;
        public string StreamId {
            get {
                if (id_getStreamId == global::System.IntPtr.Zero)
                    id_getStreamId = JNIEnv.GetMethodID (class_ref, "getStreamId", "()Ljava/lang/String;");
                // GetString converts the returned java.lang.String to a managed string. With
                // TransferLocalRef, it also releases the local reference afterwards.
                return JNIEnv.GetString (JNIEnv.CallObjectMethod (((Java.Lang.Object) this).Handle, id_getStreamId), JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// PPD_D means the callback receives the JNIEnv and this pointers plus one double, and
        /// returns a double.
        /// </summary>
        static global::System.Delegate cb_getContentTimeForStreamTime_D;
        static global::System.Delegate GetGetContentTimeForStreamTime_DHandler ()
        {
            if (cb_getContentTimeForStreamTime_D == null)
                cb_getContentTimeForStreamTime_D = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPD_D (n_GetContentTimeForStreamTime_D));
            return cb_getContentTimeForStreamTime_D;
        }

        /// <summary>
        /// Forwards the double unchanged to the managed implementation. Primitives need no
        /// reference handling in either direction.
        /// </summary>
        static double n_GetContentTimeForStreamTime_D (global::System.IntPtr jnienv, global::System.IntPtr native__this, double p0)
        {
            var __this = Java.Lang.Object.GetObject<IStreamManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.GetContentTimeForStreamTime (p0);
        }

        global::System.IntPtr id_getContentTimeForStreamTime_D;
        /// <summary>
        /// Maps a stream time to a content time by delegating entirely to the Java object. This
        /// wrapper does no arithmetic, so units and rounding are whatever the Java side uses.
        /// </summary>
        public unsafe double GetContentTimeForStreamTime (double p0)
        {
            if (id_getContentTimeForStreamTime_D == global::System.IntPtr.Zero)
                id_getContentTimeForStreamTime_D = JNIEnv.GetMethodID (class_ref, "getContentTimeForStreamTime", "(D)D");
            // A one-slot argument array is allocated on the stack, which is why the method is
            // unsafe, and it lives only for this call. For p0 = 12.5, the slot holds the double
            // 12.5 and Java receives exactly that value.
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (p0);
            // The descriptor (D)D means one double parameter and a double result, which matches
            // CallDoubleMethod.
            return JNIEnv.CallDoubleMethod (((Java.Lang.Object) this).Handle, id_getContentTimeForStreamTime_D, __args);
        }

        /// <summary>
        /// Callback delegate for the previous-cue-point lookup: one double in, an object reference
        /// out.
        /// </summary>
        static global::System.Delegate cb_getPreviousCuePointForStreamTime_D;
        static global::System.Delegate GetGetPreviousCuePointForStreamTime_DHandler ()
        {
            if (cb_getPreviousCuePointForStreamTime_D == null)
                cb_getPreviousCuePointForStreamTime_D = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPD_L (n_GetPreviousCuePointForStreamTime_D));
            return cb_getPreviousCuePointForStreamTime_D;
        }

        static global::System.IntPtr n_GetPreviousCuePointForStreamTime_D (global::System.IntPtr jnienv, global::System.IntPtr native__this, double p0)
        {
            var __this = Java.Lang.Object.GetObject<IStreamManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Returns the managed cue point to the Java caller as a local reference.
            return JNIEnv.ToLocalJniHandle (__this.GetPreviousCuePointForStreamTime (p0));
        }

        global::System.IntPtr id_getPreviousCuePointForStreamTime_D;
        /// <summary>
        /// Asks the Java object for the cue point before the given stream time and wraps the result
        /// as an ICuePoint peer.
        /// </summary>
        public unsafe ICuePoint GetPreviousCuePointForStreamTime (double p0)
        {
            if (id_getPreviousCuePointForStreamTime_D == global::System.IntPtr.Zero)
                id_getPreviousCuePointForStreamTime_D = JNIEnv.GetMethodID (class_ref, "getPreviousCuePointForStreamTime", "(D)Lcom/google/ads/interactivemedia/v3/api/CuePoint;");
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (p0);
            // GetObject takes over the returned local reference. A null Java result arrives as
            // IntPtr.Zero and comes back as null.
            return Java.Lang.Object.GetObject<ICuePoint> (JNIEnv.CallObjectMethod (((Java.Lang.Object) this).Handle, id_getPreviousCuePointForStreamTime_D, __args), JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Mirrors the content-time callback in the other direction, with the same double-in,
        /// double-out shape.
        /// </summary>
        static global::System.Delegate cb_getStreamTimeForContentTime_D;
        static global::System.Delegate GetGetStreamTimeForContentTime_DHandler ()
        {
            if (cb_getStreamTimeForContentTime_D == null)
                cb_getStreamTimeForContentTime_D = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPD_D (n_GetStreamTimeForContentTime_D));
            return cb_getStreamTimeForContentTime_D;
        }

        static double n_GetStreamTimeForContentTime_D (global::System.IntPtr jnienv, global::System.IntPtr native__this, double p0)
        {
            var __this = Java.Lang.Object.GetObject<IStreamManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.GetStreamTimeForContentTime (p0);
        }

        global::System.IntPtr id_getStreamTimeForContentTime_D;
        /// <summary>
        /// Inverse of GetContentTimeForStreamTime, again computed wholly by the Java object. The
        /// argument array and descriptor work the same way.
        /// </summary>
        public unsafe double GetStreamTimeForContentTime (double p0)
        {
            if (id_getStreamTimeForContentTime_D == global::System.IntPtr.Zero)
                id_getStreamTimeForContentTime_D = JNIEnv.GetMethodID (class_ref, "getStreamTimeForContentTime", "(D)D");
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (p0);
            return JNIEnv.CallDoubleMethod (((Java.Lang.Object) this).Handle, id_getStreamTimeForContentTime_D, __args);
        }

        /// <summary>
        /// Callback for replaceAdTagParameters. PPL_V means one object reference in and no result.
        /// </summary>
        static global::System.Delegate cb_replaceAdTagParameters_Ljava_util_Map_;
        static global::System.Delegate GetReplaceAdTagParameters_Ljava_util_Map_Handler ()
        {
            if (cb_replaceAdTagParameters_Ljava_util_Map_ == null)
                cb_replaceAdTagParameters_Ljava_util_Map_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_ReplaceAdTagParameters_Ljava_util_Map_));
            return cb_replaceAdTagParameters_Ljava_util_Map_;
        }

        /// <summary>
        /// Java passes a java.util.Map, which is wrapped as a string-to-string dictionary without
        /// taking ownership, because the reference belongs to the Java caller.
        /// </summary>
        static void n_ReplaceAdTagParameters_Ljava_util_Map_ (global::System.IntPtr jnienv, global::System.IntPtr native__this, global::System.IntPtr native_p0)
        {
            var __this = Java.Lang.Object.GetObject<IStreamManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var p0 = JavaDictionary<string, string>.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.ReplaceAdTagParameters (p0);
        }

        global::System.IntPtr id_replaceAdTagParameters_Ljava_util_Map_;
        /// <summary>
        /// Sends a managed dictionary to Java as a java.util.Map, then frees the temporary
        /// reference.
        /// </summary>
        public unsafe void ReplaceAdTagParameters (IDictionary<string, string> p0)
        {
            if (id_replaceAdTagParameters_Ljava_util_Map_ == global::System.IntPtr.Zero)
                id_replaceAdTagParameters_Ljava_util_Map_ = JNIEnv.GetMethodID (class_ref, "replaceAdTagParameters", "(Ljava/util/Map;)V");
            // Converts the managed dictionary into a local java.util.Map reference that this
            // method owns.
            global::System.IntPtr native_p0 = JavaDictionary<string, string>.ToLocalJniHandle (p0);
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (native_p0);
            // The Map reference must stay alive through this call, so it is released only after
            // the call returns.
            JNIEnv.CallVoidMethod (((Java.Lang.Object) this).Handle, id_replaceAdTagParameters_Ljava_util_Map_, __args);
            // Deleting the local reference here keeps repeated calls from piling up local
            // references.
            JNIEnv.DeleteLocalRef (native_p0);
        }

        /// <summary>
        /// Callback for getAdProgressInfo: no arguments, an object reference out.
        /// </summary>
        static global::System.Delegate cb_getAdProgressInfo;
        static global::System.Delegate GetGetAdProgressInfoHandler ()
        {
            if (cb_getAdProgressInfo == null)
                cb_getAdProgressInfo = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetAdProgressInfo));
            return cb_getAdProgressInfo;
        }

        static global::System.IntPtr n_GetAdProgressInfo (global::System.IntPtr jnienv, global::System.IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<IStreamManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Returns the managed IAdProgressInfo to the Java caller as a local reference.
            return JNIEnv.ToLocalJniHandle (__this.AdProgressInfo);
        }

        global::System.IntPtr id_getAdProgressInfo;
        /// <summary>
        /// Each read calls getAdProgressInfo on the Java object and wraps the result, which is null
        /// when Java returns null.
        /// </summary>
        public IAdProgressInfo AdProgressInfo {
            get {
                if (id_getAdProgressInfo == global::System.IntPtr.Zero)
                    id_getAdProgressInfo = JNIEnv.GetMethodID (class_ref, "getAdProgressInfo", "()Lcom/google/ads/interactivemedia/v3/api/AdProgressInfo;");
                return Java.Lang.Object.GetObject<IAdProgressInfo> (JNIEnv.CallObjectMethod (((Java.Lang.Object) this).Handle, id_getAdProgressInfo), JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Callback for getCurrentAd, with the same shape as the other object-returning getters.
        /// </summary>
        static global::System.Delegate cb_getCurrentAd;
        static global::System.Delegate GetGetCurrentAdHandler ()
        {
            if (cb_getCurrentAd == null)
                cb_getCurrentAd = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetCurrentAd));
            return cb_getCurrentAd;
        }

        static global::System.IntPtr n_GetCurrentAd (global::System.IntPtr jnienv, global::System.IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<IStreamManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle (__this.CurrentAd);
        }

        global::System.IntPtr id_getCurrentAd;
        /// <summary>
        /// Returns the Java object's current ad wrapped as IAd. No value is cached, so each read
        /// reflects the Java side at that moment.
        /// </summary>
        public IAd CurrentAd {
            get {
                if (id_getCurrentAd == global::System.IntPtr.Zero)
                    id_getCurrentAd = JNIEnv.GetMethodID (class_ref, "getCurrentAd", "()Lcom/google/ads/interactivemedia/v3/api/Ad;");
                return Java.Lang.Object.GetObject<IAd> (JNIEnv.CallObjectMethod (((Java.Lang.Object) this).Handle, id_getCurrentAd), JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Cached delegate for isCustomPlaybackUsed. PP_Z means no arguments and a boolean result.
        /// Its handler and callback carry Obsolete, so any code that uses them gets compiler
        /// warnings.
        /// </summary>
        static global::System.Delegate cb_isCustomPlaybackUsed;
        [global::System.Obsolete]
        static global::System.Delegate GetIsCustomPlaybackUsedHandler ()
        {
            if (cb_isCustomPlaybackUsed == null)
                cb_isCustomPlaybackUsed = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_Z (n_IsCustomPlaybackUsed));
            return cb_isCustomPlaybackUsed;
        }

        /// <summary>
        /// Returns the managed boolean directly, with no conversion.
        /// </summary>
        [global::System.Obsolete]
        static bool n_IsCustomPlaybackUsed (global::System.IntPtr jnienv, global::System.IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<IStreamManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.IsCustomPlaybackUsed;
        }

        global::System.IntPtr id_isCustomPlaybackUsed;
        public bool IsCustomPlaybackUsed {
            get {
                if (id_isCustomPlaybackUsed == global::System.IntPtr.Zero)
                    id_isCustomPlaybackUsed = JNIEnv.GetMethodID (class_ref, "isCustomPlaybackUsed", "()Z");
                // CallBooleanMethod converts the Java boolean result to a managed bool. The
                // descriptor ()Z means no arguments and a boolean result.
                return JNIEnv.CallBooleanMethod (((Java.Lang.Object) this).Handle, id_isCustomPlaybackUsed);
            }
        }

        /// <summary>
        /// Callback for addAdErrorListener: one listener reference in, no result.
        /// </summary>
        static global::System.Delegate cb_addAdErrorListener_Lcom_google_ads_interactivemedia_v3_api_AdErrorEvent_AdErrorListener_;
        static global::System.Delegate GetAddAdErrorListener_Lcom_google_ads_interactivemedia_v3_api_AdErrorEvent_AdErrorListener_Handler ()
        {
            if (cb_addAdErrorListener_Lcom_google_ads_interactivemedia_v3_api_AdErrorEvent_AdErrorListener_ == null)
                cb_addAdErrorListener_Lcom_google_ads_interactivemedia_v3_api_AdErrorEvent_AdErrorListener_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_AddAdErrorListener_Lcom_google_ads_interactivemedia_v3_api_AdErrorEvent_AdErrorListener_));
            return cb_addAdErrorListener_Lcom_google_ads_interactivemedia_v3_api_AdErrorEvent_AdErrorListener_;
        }

        /// <summary>
        /// Runs when Java adds an error listener to a managed implementation. The listener handle
        /// is wrapped as IAdErrorEventAdErrorListener without taking ownership and passed on.
        /// </summary>
        static void n_AddAdErrorListener_Lcom_google_ads_interactivemedia_v3_api_AdErrorEvent_AdErrorListener_ (global::System.IntPtr jnienv, global::System.IntPtr native__this, global::System.IntPtr native_p0)
        {
            var __this = Java.Lang.Object.GetObject<IStreamManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var p0 = Java.Lang.Object.GetObject<IAdErrorEventAdErrorListener> (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.AddAdErrorListener (p0);
        }

        global::System.IntPtr id_addAdErrorListener_Lcom_google_ads_interactivemedia_v3_api_AdErrorEvent_AdErrorListener_;
        /// <summary>
        /// Registers an error listener on the Java object by passing the listener's handle.
        /// </summary>
        public unsafe void AddAdErrorListener (IAdErrorEventAdErrorListener p0)
        {
            if (id_addAdErrorListener_Lcom_google_ads_interactivemedia_v3_api_AdErrorEvent_AdErrorListener_ == global::System.IntPtr.Zero)
                id_addAdErrorListener_Lcom_google_ads_interactivemedia_v3_api_AdErrorEvent_AdErrorListener_ = JNIEnv.GetMethodID (class_ref, "addAdErrorListener", "(Lcom/google/ads/interactivemedia/v3/api/AdErrorEvent$AdErrorListener;)V");
            JValue* __args = stackalloc JValue [1];
            // A null listener is sent as a null reference. Any other listener must derive from
            // Java.Lang.Object, because the cast that reads its Handle throws InvalidCastException
            // otherwise. The same rule applies to every listener and settings argument below.
            __args [0] = new JValue ((p0 == null) ? global::System.IntPtr.Zero : ((Java.Lang.Object) p0).Handle);
            JNIEnv.CallVoidMethod (((Java.Lang.Object) this).Handle, id_addAdErrorListener_Lcom_google_ads_interactivemedia_v3_api_AdErrorEvent_AdErrorListener_, __args);
        }

        /// <summary>
        /// Callback for addAdEventListener, with the same shape as the error-listener callback.
        /// </summary>
        static global::System.Delegate cb_addAdEventListener_Lcom_google_ads_interactivemedia_v3_api_AdEvent_AdEventListener_;
        static global::System.Delegate GetAddAdEventListener_Lcom_google_ads_interactivemedia_v3_api_AdEvent_AdEventListener_Handler ()
        {
            if (cb_addAdEventListener_Lcom_google_ads_interactivemedia_v3_api_AdEvent_AdEventListener_ == null)
                cb_addAdEventListener_Lcom_google_ads_interactivemedia_v3_api_AdEvent_AdEventListener_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_AddAdEventListener_Lcom_google_ads_interactivemedia_v3_api_AdEvent_AdEventListener_));
            return cb_addAdEventListener_Lcom_google_ads_interactivemedia_v3_api_AdEvent_AdEventListener_;
        }

        /// <summary>
        /// Wraps the incoming event listener reference without owning it and forwards it.
        /// </summary>
        static void n_AddAdEventListener_Lcom_google_ads_interactivemedia_v3_api_AdEvent_AdEventListener_ (global::System.IntPtr jnienv, global::System.IntPtr native__this, global::System.IntPtr native_p0)
        {
            var __this = Java.Lang.Object.GetObject<IStreamManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var p0 = Java.Lang.Object.GetObject<IAdEventAdEventListener> (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.AddAdEventListener (p0);
        }

        global::System.IntPtr id_addAdEventListener_Lcom_google_ads_interactivemedia_v3_api_AdEvent_AdEventListener_;
        /// <summary>
        /// Registers an event listener with the Java object. The argument is marshaled as in
        /// AddAdErrorListener.
        /// </summary>
        public unsafe void AddAdEventListener (IAdEventAdEventListener p0)
        {
            if (id_addAdEventListener_Lcom_google_ads_interactivemedia_v3_api_AdEvent_AdEventListener_ == global::System.IntPtr.Zero)
                id_addAdEventListener_Lcom_google_ads_interactivemedia_v3_api_AdEvent_AdEventListener_ = JNIEnv.GetMethodID (class_ref, "addAdEventListener", "(Lcom/google/ads/interactivemedia/v3/api/AdEvent$AdEventListener;)V");
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue ((p0 == null) ? global::System.IntPtr.Zero : ((Java.Lang.Object) p0).Handle);
            JNIEnv.CallVoidMethod (((Java.Lang.Object) this).Handle, id_addAdEventListener_Lcom_google_ads_interactivemedia_v3_api_AdEvent_AdEventListener_, __args);
        }

        /// <summary>
        /// Callback for destroy. PP_V means no arguments and no result.
        /// </summary>
        static global::System.Delegate cb_destroy;
        static global::System.Delegate GetDestroyHandler ()
        {
            if (cb_destroy == null)
                cb_destroy = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_V (n_Destroy));
            return cb_destroy;
        }

        /// <summary>
        /// Forwards destroy to the managed implementation.
        /// </summary>
        static void n_Destroy (global::System.IntPtr jnienv, global::System.IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<IStreamManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.Destroy ();
        }

        global::System.IntPtr id_destroy;
        /// <summary>
        /// Calls destroy on the Java object. It does not dispose this wrapper or release class_ref;
        /// Dispose does that separately.
        /// </summary>
        public void Destroy ()
        {
            if (id_destroy == global::System.IntPtr.Zero)
                id_destroy = JNIEnv.GetMethodID (class_ref, "destroy", "()V");
            JNIEnv.CallVoidMethod (((Java.Lang.Object) this).Handle, id_destroy);
        }

        /// <summary>
        /// Callback for the parameterless init overload.
        /// </summary>
        static global::System.Delegate cb_init;
        static global::System.Delegate GetInitHandler ()
        {
            if (cb_init == null)
                cb_init = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_V (n_Init));
            return cb_init;
        }

        static void n_Init (global::System.IntPtr jnienv, global::System.IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<IStreamManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.Init ();
        }

        global::System.IntPtr id_init;
        /// <summary>
        /// Calls the parameterless Java init. The descriptor ()V selects it over the overload that
        /// takes rendering settings.
        /// </summary>
        public void Init ()
        {
            if (id_init == global::System.IntPtr.Zero)
                id_init = JNIEnv.GetMethodID (class_ref, "init", "()V");
            JNIEnv.CallVoidMethod (((Java.Lang.Object) this).Handle, id_init);
        }

        /// <summary>
        /// Callback for the init overload that takes rendering settings.
        /// </summary>
        static global::System.Delegate cb_init_Lcom_google_ads_interactivemedia_v3_api_AdsRenderingSettings_;
        static global::System.Delegate GetInit_Lcom_google_ads_interactivemedia_v3_api_AdsRenderingSettings_Handler ()
        {
            if (cb_init_Lcom_google_ads_interactivemedia_v3_api_AdsRenderingSettings_ == null)
                cb_init_Lcom_google_ads_interactivemedia_v3_api_AdsRenderingSettings_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_Init_Lcom_google_ads_interactivemedia_v3_api_AdsRenderingSettings_));
            return cb_init_Lcom_google_ads_interactivemedia_v3_api_AdsRenderingSettings_;
        }

        static void n_Init_Lcom_google_ads_interactivemedia_v3_api_AdsRenderingSettings_ (global::System.IntPtr jnienv, global::System.IntPtr native__this, global::System.IntPtr native_p0)
        {
            var __this = Java.Lang.Object.GetObject<IStreamManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The settings reference is wrapped without owning it, then passed to the managed Init
            // overload.
            var p0 = Java.Lang.Object.GetObject<IAdsRenderingSettings> (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.Init (p0);
        }

        global::System.IntPtr id_init_Lcom_google_ads_interactivemedia_v3_api_AdsRenderingSettings_;
        /// <summary>
        /// Calls the Java init overload that takes AdsRenderingSettings. A null argument is sent as
        /// a null reference.
        /// </summary>
        public unsafe void Init (IAdsRenderingSettings p0)
        {
            // This overload keeps its own id field because both overloads share the name init and
            // differ only by descriptor. A shared field would let the first lookup be reused for
            // the other overload's call.
            if (id_init_Lcom_google_ads_interactivemedia_v3_api_AdsRenderingSettings_ == global::System.IntPtr.Zero)
                id_init_Lcom_google_ads_interactivemedia_v3_api_AdsRenderingSettings_ = JNIEnv.GetMethodID (class_ref, "init", "(Lcom/google/ads/interactivemedia/v3/api/AdsRenderingSettings;)V");
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue ((p0 == null) ? global::System.IntPtr.Zero : ((Java.Lang.Object) p0).Handle);
            JNIEnv.CallVoidMethod (((Java.Lang.Object) this).Handle, id_init_Lcom_google_ads_interactivemedia_v3_api_AdsRenderingSettings_, __args);
        }

        /// <summary>
        /// Callback for removeAdErrorListener, with the same shape as the add callback.
        /// </summary>
        static global::System.Delegate cb_removeAdErrorListener_Lcom_google_ads_interactivemedia_v3_api_AdErrorEvent_AdErrorListener_;
        static global::System.Delegate GetRemoveAdErrorListener_Lcom_google_ads_interactivemedia_v3_api_AdErrorEvent_AdErrorListener_Handler ()
        {
            if (cb_removeAdErrorListener_Lcom_google_ads_interactivemedia_v3_api_AdErrorEvent_AdErrorListener_ == null)
                cb_removeAdErrorListener_Lcom_google_ads_interactivemedia_v3_api_AdErrorEvent_AdErrorListener_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_RemoveAdErrorListener_Lcom_google_ads_interactivemedia_v3_api_AdErrorEvent_AdErrorListener_));
            return cb_removeAdErrorListener_Lcom_google_ads_interactivemedia_v3_api_AdErrorEvent_AdErrorListener_;
        }

        /// <summary>
        /// Wraps the listener handle without owning it and forwards the removal.
        /// </summary>
        static void n_RemoveAdErrorListener_Lcom_google_ads_interactivemedia_v3_api_AdErrorEvent_AdErrorListener_ (global::System.IntPtr jnienv, global::System.IntPtr native__this, global::System.IntPtr native_p0)
        {
            var __this = Java.Lang.Object.GetObject<IStreamManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var p0 = Java.Lang.Object.GetObject<IAdErrorEventAdErrorListener> (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.RemoveAdErrorListener (p0);
        }

        global::System.IntPtr id_removeAdErrorListener_Lcom_google_ads_interactivemedia_v3_api_AdErrorEvent_AdErrorListener_;
        /// <summary>
        /// Removes an error listener by passing its handle. The argument is marshaled as in
        /// AddAdErrorListener.
        /// </summary>
        public unsafe void RemoveAdErrorListener (IAdErrorEventAdErrorListener p0)
        {
            if (id_removeAdErrorListener_Lcom_google_ads_interactivemedia_v3_api_AdErrorEvent_AdErrorListener_ == global::System.IntPtr.Zero)
                id_removeAdErrorListener_Lcom_google_ads_interactivemedia_v3_api_AdErrorEvent_AdErrorListener_ = JNIEnv.GetMethodID (class_ref, "removeAdErrorListener", "(Lcom/google/ads/interactivemedia/v3/api/AdErrorEvent$AdErrorListener;)V");
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue ((p0 == null) ? global::System.IntPtr.Zero : ((Java.Lang.Object) p0).Handle);
            JNIEnv.CallVoidMethod (((Java.Lang.Object) this).Handle, id_removeAdErrorListener_Lcom_google_ads_interactivemedia_v3_api_AdErrorEvent_AdErrorListener_, __args);
        }

        /// <summary>
        /// Callback for removeAdEventListener, with the same shape as the add callback.
        /// </summary>
        static global::System.Delegate cb_removeAdEventListener_Lcom_google_ads_interactivemedia_v3_api_AdEvent_AdEventListener_;
        static global::System.Delegate GetRemoveAdEventListener_Lcom_google_ads_interactivemedia_v3_api_AdEvent_AdEventListener_Handler ()
        {
            if (cb_removeAdEventListener_Lcom_google_ads_interactivemedia_v3_api_AdEvent_AdEventListener_ == null)
                cb_removeAdEventListener_Lcom_google_ads_interactivemedia_v3_api_AdEvent_AdEventListener_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_RemoveAdEventListener_Lcom_google_ads_interactivemedia_v3_api_AdEvent_AdEventListener_));
            return cb_removeAdEventListener_Lcom_google_ads_interactivemedia_v3_api_AdEvent_AdEventListener_;
        }

        static void n_RemoveAdEventListener_Lcom_google_ads_interactivemedia_v3_api_AdEvent_AdEventListener_ (global::System.IntPtr jnienv, global::System.IntPtr native__this, global::System.IntPtr native_p0)
        {
            var __this = Java.Lang.Object.GetObject<IStreamManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var p0 = Java.Lang.Object.GetObject<IAdEventAdEventListener> (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.RemoveAdEventListener (p0);
        }

        global::System.IntPtr id_removeAdEventListener_Lcom_google_ads_interactivemedia_v3_api_AdEvent_AdEventListener_;
        /// <summary>
        /// Removes an event listener. The argument is marshaled as in AddAdEventListener.
        /// </summary>
        public unsafe void RemoveAdEventListener (IAdEventAdEventListener p0)
        {
            if (id_removeAdEventListener_Lcom_google_ads_interactivemedia_v3_api_AdEvent_AdEventListener_ == global::System.IntPtr.Zero)
                id_removeAdEventListener_Lcom_google_ads_interactivemedia_v3_api_AdEvent_AdEventListener_ = JNIEnv.GetMethodID (class_ref, "removeAdEventListener", "(Lcom/google/ads/interactivemedia/v3/api/AdEvent$AdEventListener;)V");
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue ((p0 == null) ? global::System.IntPtr.Zero : ((Java.Lang.Object) p0).Handle);
            JNIEnv.CallVoidMethod (((Java.Lang.Object) this).Handle, id_removeAdEventListener_Lcom_google_ads_interactivemedia_v3_api_AdEvent_AdEventListener_, __args);
        }

        /// <summary>
        /// Callback for getAdProgress: no arguments, an object reference out.
        /// </summary>
        static global::System.Delegate cb_getAdProgress;
        static global::System.Delegate GetGetAdProgressHandler ()
        {
            if (cb_getAdProgress == null)
                cb_getAdProgress = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetAdProgress));
            return cb_getAdProgress;
        }

        /// <summary>
        /// Returns the managed progress update to the Java caller as a local reference.
        /// </summary>
        static global::System.IntPtr n_GetAdProgress (global::System.IntPtr jnienv, global::System.IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<IStreamManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle (__this.AdProgress);
        }

        global::System.IntPtr id_getAdProgress;
        /// <summary>
        /// Reads the current ad progress from the Java object as a VideoProgressUpdate from the
        /// player namespace. Each read is a new Java call.
        /// </summary>
        public VideoProgressUpdate AdProgress {
            get {
                if (id_getAdProgress == global::System.IntPtr.Zero)
                    id_getAdProgress = JNIEnv.GetMethodID (class_ref, "getAdProgress", "()Lcom/google/ads/interactivemedia/v3/api/player/VideoProgressUpdate;");
                // GetObject takes over the returned local reference, and a null result comes back
                // as null.
                return Java.Lang.Object.GetObject<VideoProgressUpdate> (JNIEnv.CallObjectMethod (((Java.Lang.Object) this).Handle, id_getAdProgress), JniHandleOwnership.TransferLocalRef);
            }
        }
    }
}
