/*
 * Exposes the Java ImaSdkFactory class to managed code. Each member looks up a Java method by name
 * and JNI signature through one shared JniPeerMembers table, packs managed arguments into JNI
 * argument values, calls into Java, and wraps the returned local reference in a managed object.
 * Instance is the entry point, because the only constructor wraps an existing Java reference; the
 * create methods are then called on that instance, while the static overloads call the Java class
 * directly. Each virtual method is paired with a lazily cached delegate and an n_ callback, which
 * Java invokes when a managed subclass overrides the method; the callback turns raw JNI handles
 * back into managed objects and returns the result as a new local reference. Argument wrappers are
 * kept alive with GC.KeepAlive, and Java strings created for string parameters are deleted in
 * finally blocks, so this cleanup runs even when the Java call throws.
 */
using System;
using System.Text;

using Android.Runtime;
using Java.Interop;

namespace Com.Google.Ads.Interactivemedia.V3.Api {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.google.ads.interactivemedia.v3.api']/class[@name='ImaSdkFactory']"
	[global::Android.Runtime.Register ("com/google/ads/interactivemedia/v3/api/ImaSdkFactory", DoNotGenerateAcw=true)]
	public class ImaSdkFactory : global::Java.Lang.Object {
		/// <summary>
		/// One registry shared by every member below: it binds this managed type to the Java class
		/// by its JNI name and resolves the method IDs that the Invoke calls use, so all lookups go
		/// through this one object.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/google/ads/interactivemedia/v3/api/ImaSdkFactory", typeof (ImaSdkFactory));

		/// <summary>
		/// Raw handle of the Java class reference held by the shared registry; it is only read here
		/// and never freed, because the reference belongs to the registry and not to the caller.
		/// </summary>
		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Gives the shared registry to the Java.Lang.Object base for this instance; returning a
		/// different table would make member lookups resolve against another Java class.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Together with ThresholdType, this tells the base class which Java class and managed type
		/// this binding stops at, so the runtime can tell an exact ImaSdkFactory apart from a
		/// managed subclass.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Managed half of the threshold pair; it must stay the type the registry was built with
		/// through typeof above.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// The only constructor, and it is protected: the runtime uses it to wrap a Java object it
		/// already holds, and transfer says whether the wrapper takes over that reference. Managed
		/// code gets instances through Instance, and subclasses chain to this constructor.
		/// </summary>
		protected ImaSdkFactory (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Each read calls the static Java getInstance method; nothing is cached on the managed
		/// side, so every access makes the JNI call again.
		/// </summary>
		public static unsafe global::Com.Google.Ads.Interactivemedia.V3.Api.ImaSdkFactory Instance {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.google.ads.interactivemedia.v3.api']/class[@name='ImaSdkFactory']/method[@name='getInstance' and count(parameter)=0]"
			[Register ("getInstance", "()Lcom/google/ads/interactivemedia/v3/api/ImaSdkFactory;", "")]
			get {
				// The key is the Java method name, a dot, then its JNI signature; the registry
				// uses both parts to find a static method that takes no arguments and returns the
				// factory type.
				const string __id = "getInstance.()Lcom/google/ads/interactivemedia/v3/api/ImaSdkFactory;";
				// Static call, so there is no target object and the argument pointer is null; the
				// result is a JNI local reference.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// TransferLocalRef lets the wrapper take over the local reference, so the raw
				// handle must not be used or deleted after this line.
				return global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Interactivemedia.V3.Api.ImaSdkFactory> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cache for the callback delegate that serves a managed override of
		/// CreateAdDisplayContainer; keeping it in a static field keeps the delegate reachable
		/// while Java can still call through it.
		/// </summary>
		static Delegate cb_createAdDisplayContainer;
#pragma warning disable 0169
		/// <summary>
		/// Found by the name given in the Register attribute of the virtual method below. It builds
		/// the delegate on the first call and returns the same one afterwards. It is marked
		/// obsolete like the method it reaches, so referring to that method here raises no obsolete
		/// warning.
		/// </summary>
		[Obsolete]
		static Delegate GetCreateAdDisplayContainerHandler ()
		{
			// The null check makes creation lazy; JNINativeWrapper.CreateDelegate wraps the n_
			// method so that a managed exception is handled before control goes back to Java.
			if (cb_createAdDisplayContainer == null)
				cb_createAdDisplayContainer = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_CreateAdDisplayContainer);
			return cb_createAdDisplayContainer;
		}

		/// <summary>
		/// Java calls this when the method is overridden in managed code. It maps the raw this
		/// handle to its managed wrapper and calls the virtual method, so the override runs.
		/// </summary>
		[Obsolete]
		static IntPtr n_CreateAdDisplayContainer (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer because the incoming reference belongs to the JNI caller; taking it
			// over would free a reference that Java still expects to own.
			global::Com.Google.Ads.Interactivemedia.V3.Api.ImaSdkFactory __this = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Interactivemedia.V3.Api.ImaSdkFactory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The managed result becomes a fresh local reference, which is the JNI return value
			// and is owned by the Java caller from then on.
			return JNIEnv.ToLocalJniHandle (__this.CreateAdDisplayContainer ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.ads.interactivemedia.v3.api']/class[@name='ImaSdkFactory']/method[@name='createAdDisplayContainer' and count(parameter)=0]"
		[Obsolete ("deprecated")]
		[Register ("createAdDisplayContainer", "()Lcom/google/ads/interactivemedia/v3/api/AdDisplayContainer;", "GetCreateAdDisplayContainerHandler")]
		public virtual unsafe global::Com.Google.Ads.Interactivemedia.V3.Api.IAdDisplayContainer CreateAdDisplayContainer ()
		{
			// Key for the deprecated no-argument instance overload; the static overload below
			// takes a ViewGroup and a VideoAdPlayer and is a separate Java method.
			const string __id = "createAdDisplayContainer.()Lcom/google/ads/interactivemedia/v3/api/AdDisplayContainer;";
			// Instance call on this object's Java handle with a null argument pointer, because the
			// Java method takes no parameters.
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			// GetObject takes over the returned local reference and gives back an
			// IAdDisplayContainer wrapper; a zero handle comes back as null.
			return global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Interactivemedia.V3.Api.IAdDisplayContainer> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.ads.interactivemedia.v3.api']/class[@name='ImaSdkFactory']/method[@name='createAdDisplayContainer' and count(parameter)=2 and parameter[1][@type='android.view.ViewGroup'] and parameter[2][@type='com.google.ads.interactivemedia.v3.api.player.VideoAdPlayer']]"
		[Register ("createAdDisplayContainer", "(Landroid/view/ViewGroup;Lcom/google/ads/interactivemedia/v3/api/player/VideoAdPlayer;)Lcom/google/ads/interactivemedia/v3/api/AdDisplayContainer;", "")]
		public static unsafe global::Com.Google.Ads.Interactivemedia.V3.Api.IAdDisplayContainer CreateAdDisplayContainer (global::Android.Views.ViewGroup p0, global::Com.Google.Ads.Interactivemedia.V3.Api.Player.IVideoAdPlayer p1)
		{
			// The signature lists a ViewGroup and a VideoAdPlayer and returns an
			// AdDisplayContainer; this is how the registry picks this static overload and not the
			// deprecated no-argument one.
			const string __id = "createAdDisplayContainer.(Landroid/view/ViewGroup;Lcom/google/ads/interactivemedia/v3/api/player/VideoAdPlayer;)Lcom/google/ads/interactivemedia/v3/api/AdDisplayContainer;";
			// The try/finally makes the KeepAlive calls run even if the Java call throws, so both
			// arguments stay reachable for the whole call.
			try {
				// Two slots on the stack, in the order of the Java parameters; the buffer lives
				// only as long as this call, which is why the method is unsafe.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null view becomes IntPtr.Zero, a Java null; otherwise the wrapper's handle is
				// copied without adding a reference, so the wrapper has to outlive the call.
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// The interface argument is cast to Java.Lang.Object to reach its handle; an
				// IVideoAdPlayer implementation not derived from Java.Lang.Object makes this cast
				// throw InvalidCastException before Java is called.
				__args [1] = new JniArgumentValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				// Static call on the Java class, so no target object is passed; being static, this
				// overload has no callback and cannot be overridden from managed code.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Interactivemedia.V3.Api.IAdDisplayContainer> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps the wrapper from being collected and finalized while Java still uses the
				// raw handle copied out of it above.
				GC.KeepAlive (p0);
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Delegate cache for the createAdsLoader overload whose third argument is an
		/// AdDisplayContainer; the StreamDisplayContainer overload has its own cache, because the
		/// two have different JNI signatures.
		/// </summary>
		static Delegate cb_createAdsLoader_Landroid_content_Context_Lcom_google_ads_interactivemedia_v3_api_ImaSdkSettings_Lcom_google_ads_interactivemedia_v3_api_AdDisplayContainer_;
#pragma warning disable 0169
		/// <summary>
		/// Lazily wraps the matching n_ method in a marshal delegate whose shape is five IntPtr
		/// parameters and an IntPtr result, the same shape as that method.
		/// </summary>
		static Delegate GetCreateAdsLoader_Landroid_content_Context_Lcom_google_ads_interactivemedia_v3_api_ImaSdkSettings_Lcom_google_ads_interactivemedia_v3_api_AdDisplayContainer_Handler ()
		{
			if (cb_createAdsLoader_Landroid_content_Context_Lcom_google_ads_interactivemedia_v3_api_ImaSdkSettings_Lcom_google_ads_interactivemedia_v3_api_AdDisplayContainer_ == null)
				cb_createAdsLoader_Landroid_content_Context_Lcom_google_ads_interactivemedia_v3_api_ImaSdkSettings_Lcom_google_ads_interactivemedia_v3_api_AdDisplayContainer_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_L) n_CreateAdsLoader_Landroid_content_Context_Lcom_google_ads_interactivemedia_v3_api_ImaSdkSettings_Lcom_google_ads_interactivemedia_v3_api_AdDisplayContainer_);
			return cb_createAdsLoader_Landroid_content_Context_Lcom_google_ads_interactivemedia_v3_api_ImaSdkSettings_Lcom_google_ads_interactivemedia_v3_api_AdDisplayContainer_;
		}

		/// <summary>
		/// Called from Java with the JNI environment, the target object and three argument handles.
		/// Each handle is wrapped without taking ownership, then the virtual overload is called, so
		/// a managed override receives managed types.
		/// </summary>
		static IntPtr n_CreateAdsLoader_Landroid_content_Context_Lcom_google_ads_interactivemedia_v3_api_ImaSdkSettings_Lcom_google_ads_interactivemedia_v3_api_AdDisplayContainer_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			global::Com.Google.Ads.Interactivemedia.V3.Api.ImaSdkFactory __this = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Interactivemedia.V3.Api.ImaSdkFactory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The context handle becomes a Context wrapper; DoNotTransfer because the references
			// still belong to the Java frame that made the call.
			global::Android.Content.Context p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Com.Google.Ads.Interactivemedia.V3.Api.IImaSdkSettings p1 = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Interactivemedia.V3.Api.IImaSdkSettings> (native_p1, JniHandleOwnership.DoNotTransfer);
			// Wrapping as IAdDisplayContainer makes the call below bind to the first
			// CreateAdsLoader overload at compile time; the stream version differs only in this
			// type.
			global::Com.Google.Ads.Interactivemedia.V3.Api.IAdDisplayContainer p2 = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Interactivemedia.V3.Api.IAdDisplayContainer> (native_p2, JniHandleOwnership.DoNotTransfer);
			// The loader returned by the managed method becomes a new local reference owned by
			// Java.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.CreateAdsLoader (p0, p1, p2));
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.ads.interactivemedia.v3.api']/class[@name='ImaSdkFactory']/method[@name='createAdsLoader' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='com.google.ads.interactivemedia.v3.api.ImaSdkSettings'] and parameter[3][@type='com.google.ads.interactivemedia.v3.api.AdDisplayContainer']]"
		[Register ("createAdsLoader", "(Landroid/content/Context;Lcom/google/ads/interactivemedia/v3/api/ImaSdkSettings;Lcom/google/ads/interactivemedia/v3/api/AdDisplayContainer;)Lcom/google/ads/interactivemedia/v3/api/AdsLoader;", "GetCreateAdsLoader_Landroid_content_Context_Lcom_google_ads_interactivemedia_v3_api_ImaSdkSettings_Lcom_google_ads_interactivemedia_v3_api_AdDisplayContainer_Handler")]
		public virtual unsafe global::Com.Google.Ads.Interactivemedia.V3.Api.IAdsLoader CreateAdsLoader (global::Android.Content.Context p0, global::Com.Google.Ads.Interactivemedia.V3.Api.IImaSdkSettings p1, global::Com.Google.Ads.Interactivemedia.V3.Api.IAdDisplayContainer p2)
		{
			// The key ends with the AdDisplayContainer parameter type and the AdsLoader return
			// type, and must match the Register attribute above, or the registry would look up a
			// different method.
			const string __id = "createAdsLoader.(Landroid/content/Context;Lcom/google/ads/interactivemedia/v3/api/ImaSdkSettings;Lcom/google/ads/interactivemedia/v3/api/AdDisplayContainer;)Lcom/google/ads/interactivemedia/v3/api/AdsLoader;";
			try {
				// Three argument slots in Java parameter order: context, settings, display
				// container.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Both interface arguments are cast to Java.Lang.Object to reach their handles, so
				// their implementations must derive from it; null becomes a Java null.
				__args [1] = new JniArgumentValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				__args [2] = new JniArgumentValue (p2 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
				// Instance call on this factory's Java object; Java reads the arguments from the
				// stack buffer during the call.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Interactivemedia.V3.Api.IAdsLoader> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// All three wrappers are kept alive until the Java call has returned, since only
				// their raw handles were passed.
				GC.KeepAlive (p0);
				GC.KeepAlive (p1);
				GC.KeepAlive (p2);
			}
		}

		/// <summary>
		/// Cache for the StreamDisplayContainer overload of createAdsLoader, kept apart from the
		/// AdDisplayContainer one.
		/// </summary>
		static Delegate cb_createAdsLoader_Landroid_content_Context_Lcom_google_ads_interactivemedia_v3_api_ImaSdkSettings_Lcom_google_ads_interactivemedia_v3_api_StreamDisplayContainer_;
#pragma warning disable 0169
		/// <summary>
		/// Built on the first request and reused afterwards; the delegate targets the
		/// stream-container n_ method below.
		/// </summary>
		static Delegate GetCreateAdsLoader_Landroid_content_Context_Lcom_google_ads_interactivemedia_v3_api_ImaSdkSettings_Lcom_google_ads_interactivemedia_v3_api_StreamDisplayContainer_Handler ()
		{
			if (cb_createAdsLoader_Landroid_content_Context_Lcom_google_ads_interactivemedia_v3_api_ImaSdkSettings_Lcom_google_ads_interactivemedia_v3_api_StreamDisplayContainer_ == null)
				cb_createAdsLoader_Landroid_content_Context_Lcom_google_ads_interactivemedia_v3_api_ImaSdkSettings_Lcom_google_ads_interactivemedia_v3_api_StreamDisplayContainer_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_L) n_CreateAdsLoader_Landroid_content_Context_Lcom_google_ads_interactivemedia_v3_api_ImaSdkSettings_Lcom_google_ads_interactivemedia_v3_api_StreamDisplayContainer_);
			return cb_createAdsLoader_Landroid_content_Context_Lcom_google_ads_interactivemedia_v3_api_ImaSdkSettings_Lcom_google_ads_interactivemedia_v3_api_StreamDisplayContainer_;
		}

		/// <summary>
		/// Java callback for the stream-container overload: it wraps context, settings and
		/// container without ownership and calls the managed virtual method.
		/// </summary>
		static IntPtr n_CreateAdsLoader_Landroid_content_Context_Lcom_google_ads_interactivemedia_v3_api_ImaSdkSettings_Lcom_google_ads_interactivemedia_v3_api_StreamDisplayContainer_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			global::Com.Google.Ads.Interactivemedia.V3.Api.ImaSdkFactory __this = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Interactivemedia.V3.Api.ImaSdkFactory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Context p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Com.Google.Ads.Interactivemedia.V3.Api.IImaSdkSettings p1 = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Interactivemedia.V3.Api.IImaSdkSettings> (native_p1, JniHandleOwnership.DoNotTransfer);
			// Wrapping as IStreamDisplayContainer makes the call below bind to the stream
			// overload; wrapping as IAdDisplayContainer would send it to the other one.
			global::Com.Google.Ads.Interactivemedia.V3.Api.IStreamDisplayContainer p2 = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Interactivemedia.V3.Api.IStreamDisplayContainer> (native_p2, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.CreateAdsLoader (p0, p1, p2));
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.ads.interactivemedia.v3.api']/class[@name='ImaSdkFactory']/method[@name='createAdsLoader' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='com.google.ads.interactivemedia.v3.api.ImaSdkSettings'] and parameter[3][@type='com.google.ads.interactivemedia.v3.api.StreamDisplayContainer']]"
		[Register ("createAdsLoader", "(Landroid/content/Context;Lcom/google/ads/interactivemedia/v3/api/ImaSdkSettings;Lcom/google/ads/interactivemedia/v3/api/StreamDisplayContainer;)Lcom/google/ads/interactivemedia/v3/api/AdsLoader;", "GetCreateAdsLoader_Landroid_content_Context_Lcom_google_ads_interactivemedia_v3_api_ImaSdkSettings_Lcom_google_ads_interactivemedia_v3_api_StreamDisplayContainer_Handler")]
		public virtual unsafe global::Com.Google.Ads.Interactivemedia.V3.Api.IAdsLoader CreateAdsLoader (global::Android.Content.Context p0, global::Com.Google.Ads.Interactivemedia.V3.Api.IImaSdkSettings p1, global::Com.Google.Ads.Interactivemedia.V3.Api.IStreamDisplayContainer p2)
		{
			// This key differs from the earlier overload only in the StreamDisplayContainer
			// parameter type, and that difference is enough to select the right Java method.
			const string __id = "createAdsLoader.(Landroid/content/Context;Lcom/google/ads/interactivemedia/v3/api/ImaSdkSettings;Lcom/google/ads/interactivemedia/v3/api/StreamDisplayContainer;)Lcom/google/ads/interactivemedia/v3/api/AdsLoader;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				__args [2] = new JniArgumentValue (p2 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
				// Same instance call as the other overload; only the key and the third handle
				// differ.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Interactivemedia.V3.Api.IAdsLoader> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// The three wrappers are kept alive past the call for the same reason as in the
				// other overload.
				GC.KeepAlive (p0);
				GC.KeepAlive (p1);
				GC.KeepAlive (p2);
			}
		}

		/// <summary>
		/// Delegate cache for the createAdsRenderingSettings callback, filled on first use.
		/// </summary>
		static Delegate cb_createAdsRenderingSettings;
#pragma warning disable 0169
		/// <summary>
		/// Returns the cached delegate and creates it only once; its marshal type takes only the
		/// environment and this handle, matching the parameterless Java method.
		/// </summary>
		static Delegate GetCreateAdsRenderingSettingsHandler ()
		{
			if (cb_createAdsRenderingSettings == null)
				cb_createAdsRenderingSettings = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_CreateAdsRenderingSettings);
			return cb_createAdsRenderingSettings;
		}

		/// <summary>
		/// Java-to-managed path for this factory method: it wraps this without ownership and
		/// returns the managed result as a new local reference.
		/// </summary>
		static IntPtr n_CreateAdsRenderingSettings (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Ads.Interactivemedia.V3.Api.ImaSdkFactory __this = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Interactivemedia.V3.Api.ImaSdkFactory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.CreateAdsRenderingSettings ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.ads.interactivemedia.v3.api']/class[@name='ImaSdkFactory']/method[@name='createAdsRenderingSettings' and count(parameter)=0]"
		[Register ("createAdsRenderingSettings", "()Lcom/google/ads/interactivemedia/v3/api/AdsRenderingSettings;", "GetCreateAdsRenderingSettingsHandler")]
		public virtual unsafe global::Com.Google.Ads.Interactivemedia.V3.Api.IAdsRenderingSettings CreateAdsRenderingSettings ()
		{
			// No-argument instance method returning AdsRenderingSettings; no arguments are
			// marshalled, so no try/finally is needed.
			const string __id = "createAdsRenderingSettings.()Lcom/google/ads/interactivemedia/v3/api/AdsRenderingSettings;";
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			// The returned local reference is taken over by the IAdsRenderingSettings wrapper.
			return global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Interactivemedia.V3.Api.IAdsRenderingSettings> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Cache for the createAdsRequest callback delegate.
		/// </summary>
		static Delegate cb_createAdsRequest;
#pragma warning disable 0169
		/// <summary>
		/// Creates the delegate on the first call and returns the same instance on every later
		/// call.
		/// </summary>
		static Delegate GetCreateAdsRequestHandler ()
		{
			if (cb_createAdsRequest == null)
				cb_createAdsRequest = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_CreateAdsRequest);
			return cb_createAdsRequest;
		}

		/// <summary>
		/// Lets Java reach a managed override of CreateAdsRequest; the result goes back to Java as
		/// a new local reference.
		/// </summary>
		static IntPtr n_CreateAdsRequest (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Ads.Interactivemedia.V3.Api.ImaSdkFactory __this = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Interactivemedia.V3.Api.ImaSdkFactory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.CreateAdsRequest ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.ads.interactivemedia.v3.api']/class[@name='ImaSdkFactory']/method[@name='createAdsRequest' and count(parameter)=0]"
		[Register ("createAdsRequest", "()Lcom/google/ads/interactivemedia/v3/api/AdsRequest;", "GetCreateAdsRequestHandler")]
		public virtual unsafe global::Com.Google.Ads.Interactivemedia.V3.Api.IAdsRequest CreateAdsRequest ()
		{
			// Parameterless instance method returning AdsRequest; with no arguments there is
			// nothing to keep alive or delete.
			const string __id = "createAdsRequest.()Lcom/google/ads/interactivemedia/v3/api/AdsRequest;";
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Interactivemedia.V3.Api.IAdsRequest> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Cache for the callback of the deprecated one-argument createAudioAdDisplayContainer.
		/// </summary>
		static Delegate cb_createAudioAdDisplayContainer_Landroid_content_Context_;
#pragma warning disable 0169
		/// <summary>
		/// Marked obsolete like the method it reaches, so referring to it raises no warning; it
		/// creates the delegate once.
		/// </summary>
		[Obsolete]
		static Delegate GetCreateAudioAdDisplayContainer_Landroid_content_Context_Handler ()
		{
			if (cb_createAudioAdDisplayContainer_Landroid_content_Context_ == null)
				cb_createAudioAdDisplayContainer_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_CreateAudioAdDisplayContainer_Landroid_content_Context_);
			return cb_createAudioAdDisplayContainer_Landroid_content_Context_;
		}

		/// <summary>
		/// Java callback: the context handle is wrapped without ownership and passed to the managed
		/// virtual method.
		/// </summary>
		[Obsolete]
		static IntPtr n_CreateAudioAdDisplayContainer_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Google.Ads.Interactivemedia.V3.Api.ImaSdkFactory __this = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Interactivemedia.V3.Api.ImaSdkFactory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Context p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer);
			// The managed container is returned to Java as a new local reference.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.CreateAudioAdDisplayContainer (p0));
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.ads.interactivemedia.v3.api']/class[@name='ImaSdkFactory']/method[@name='createAudioAdDisplayContainer' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Obsolete ("deprecated")]
		[Register ("createAudioAdDisplayContainer", "(Landroid/content/Context;)Lcom/google/ads/interactivemedia/v3/api/AdDisplayContainer;", "GetCreateAudioAdDisplayContainer_Landroid_content_Context_Handler")]
		public virtual unsafe global::Com.Google.Ads.Interactivemedia.V3.Api.IAdDisplayContainer CreateAudioAdDisplayContainer (global::Android.Content.Context p0)
		{
			// Instance overload taking only a Context; the static overload below adds a
			// VideoAdPlayer and is a separate Java method with its own signature.
			const string __id = "createAudioAdDisplayContainer.(Landroid/content/Context;)Lcom/google/ads/interactivemedia/v3/api/AdDisplayContainer;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null context is passed to Java as a null reference.
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Interactivemedia.V3.Api.IAdDisplayContainer> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Only the context needs to be kept alive; it is the sole argument whose handle
				// was copied.
				GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.ads.interactivemedia.v3.api']/class[@name='ImaSdkFactory']/method[@name='createAudioAdDisplayContainer' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='com.google.ads.interactivemedia.v3.api.player.VideoAdPlayer']]"
		[Register ("createAudioAdDisplayContainer", "(Landroid/content/Context;Lcom/google/ads/interactivemedia/v3/api/player/VideoAdPlayer;)Lcom/google/ads/interactivemedia/v3/api/AdDisplayContainer;", "")]
		public static unsafe global::Com.Google.Ads.Interactivemedia.V3.Api.IAdDisplayContainer CreateAudioAdDisplayContainer (global::Android.Content.Context p0, global::Com.Google.Ads.Interactivemedia.V3.Api.Player.IVideoAdPlayer p1)
		{
			// Static two-argument overload: it is called on the Java class and has no callback, so
			// it cannot be overridden from managed code.
			const string __id = "createAudioAdDisplayContainer.(Landroid/content/Context;Lcom/google/ads/interactivemedia/v3/api/player/VideoAdPlayer;)Lcom/google/ads/interactivemedia/v3/api/AdDisplayContainer;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				// No target object here, unlike the instance overload above, which calls through
				// this factory's handle.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Interactivemedia.V3.Api.IAdDisplayContainer> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Both wrappers stay reachable until the static call has returned.
				GC.KeepAlive (p0);
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Cache for the createCompanionAdSlot callback delegate.
		/// </summary>
		static Delegate cb_createCompanionAdSlot;
#pragma warning disable 0169
		/// <summary>
		/// Builds the delegate on first use; its marshal type carries only the environment and this
		/// handle.
		/// </summary>
		static Delegate GetCreateCompanionAdSlotHandler ()
		{
			if (cb_createCompanionAdSlot == null)
				cb_createCompanionAdSlot = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_CreateCompanionAdSlot);
			return cb_createCompanionAdSlot;
		}

		/// <summary>
		/// Java callback that calls the managed CreateCompanionAdSlot and returns its result as a
		/// new local reference.
		/// </summary>
		static IntPtr n_CreateCompanionAdSlot (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Ads.Interactivemedia.V3.Api.ImaSdkFactory __this = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Interactivemedia.V3.Api.ImaSdkFactory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.CreateCompanionAdSlot ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.ads.interactivemedia.v3.api']/class[@name='ImaSdkFactory']/method[@name='createCompanionAdSlot' and count(parameter)=0]"
		[Register ("createCompanionAdSlot", "()Lcom/google/ads/interactivemedia/v3/api/CompanionAdSlot;", "GetCreateCompanionAdSlotHandler")]
		public virtual unsafe global::Com.Google.Ads.Interactivemedia.V3.Api.ICompanionAdSlot CreateCompanionAdSlot ()
		{
			// Parameterless instance call returning a CompanionAdSlot; the local reference is
			// taken over by the wrapper on the line after the call.
			const string __id = "createCompanionAdSlot.()Lcom/google/ads/interactivemedia/v3/api/CompanionAdSlot;";
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Interactivemedia.V3.Api.ICompanionAdSlot> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Cache for the createFriendlyObstruction callback delegate.
		/// </summary>
		static Delegate cb_createFriendlyObstruction_Landroid_view_View_Lcom_google_ads_interactivemedia_v3_api_FriendlyObstructionPurpose_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Creates the delegate once; its marshal type takes three argument handles, for the view,
		/// the purpose and the string.
		/// </summary>
		static Delegate GetCreateFriendlyObstruction_Landroid_view_View_Lcom_google_ads_interactivemedia_v3_api_FriendlyObstructionPurpose_Ljava_lang_String_Handler ()
		{
			if (cb_createFriendlyObstruction_Landroid_view_View_Lcom_google_ads_interactivemedia_v3_api_FriendlyObstructionPurpose_Ljava_lang_String_ == null)
				cb_createFriendlyObstruction_Landroid_view_View_Lcom_google_ads_interactivemedia_v3_api_FriendlyObstructionPurpose_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_L) n_CreateFriendlyObstruction_Landroid_view_View_Lcom_google_ads_interactivemedia_v3_api_FriendlyObstructionPurpose_Ljava_lang_String_);
			return cb_createFriendlyObstruction_Landroid_view_View_Lcom_google_ads_interactivemedia_v3_api_FriendlyObstructionPurpose_Ljava_lang_String_;
		}

		/// <summary>
		/// Java callback: the view and purpose handles become wrappers and the Java string is
		/// copied into a managed string, none of them taking ownership of the caller's references.
		/// </summary>
		static IntPtr n_CreateFriendlyObstruction_Landroid_view_View_Lcom_google_ads_interactivemedia_v3_api_FriendlyObstructionPurpose_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			global::Com.Google.Ads.Interactivemedia.V3.Api.ImaSdkFactory __this = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Interactivemedia.V3.Api.ImaSdkFactory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Views.View p0 = global::Java.Lang.Object.GetObject<global::Android.Views.View> (native_p0, JniHandleOwnership.DoNotTransfer);
			// FriendlyObstructionPurpose is wrapped as a Java object and not a managed enum, so it
			// crosses JNI as a reference like the view.
			global::Com.Google.Ads.Interactivemedia.V3.Api.FriendlyObstructionPurpose p1 = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Interactivemedia.V3.Api.FriendlyObstructionPurpose> (native_p1, JniHandleOwnership.DoNotTransfer);
			// GetString copies the characters of the Java string into a new managed string; the
			// Java reference stays with the caller.
			string p2 = JNIEnv.GetString (native_p2, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.CreateFriendlyObstruction (p0, p1, p2));
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.ads.interactivemedia.v3.api']/class[@name='ImaSdkFactory']/method[@name='createFriendlyObstruction' and count(parameter)=3 and parameter[1][@type='android.view.View'] and parameter[2][@type='com.google.ads.interactivemedia.v3.api.FriendlyObstructionPurpose'] and parameter[3][@type='java.lang.String']]"
		[Register ("createFriendlyObstruction", "(Landroid/view/View;Lcom/google/ads/interactivemedia/v3/api/FriendlyObstructionPurpose;Ljava/lang/String;)Lcom/google/ads/interactivemedia/v3/api/FriendlyObstruction;", "GetCreateFriendlyObstruction_Landroid_view_View_Lcom_google_ads_interactivemedia_v3_api_FriendlyObstructionPurpose_Ljava_lang_String_Handler")]
		public virtual unsafe global::Com.Google.Ads.Interactivemedia.V3.Api.IFriendlyObstruction CreateFriendlyObstruction (global::Android.Views.View p0, global::Com.Google.Ads.Interactivemedia.V3.Api.FriendlyObstructionPurpose p1, string p2)
		{
			// The key names a View, a FriendlyObstructionPurpose and a String, and must match the
			// Register attribute above.
			const string __id = "createFriendlyObstruction.(Landroid/view/View;Lcom/google/ads/interactivemedia/v3/api/FriendlyObstructionPurpose;Ljava/lang/String;)Lcom/google/ads/interactivemedia/v3/api/FriendlyObstruction;";
			// The managed string is copied into a new Java string before the call; that local
			// reference is created here, so this method has to delete it.
			IntPtr native_p2 = JNIEnv.NewString (p2);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				// The string slot takes the new Java string's handle and not a wrapper handle.
				__args [2] = new JniArgumentValue (native_p2);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Interactivemedia.V3.Api.IFriendlyObstruction> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Deleting the local reference in finally frees it even when the Java call throws,
				// so repeated calls do not fill the JNI local reference table.
				JNIEnv.DeleteLocalRef (native_p2);
				// Only the view and purpose wrappers need keeping alive; the string was passed as
				// its own Java copy.
				GC.KeepAlive (p0);
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Cache for the createImaSdkSettings callback delegate.
		/// </summary>
		static Delegate cb_createImaSdkSettings;
#pragma warning disable 0169
		/// <summary>
		/// Returns the cached delegate and creates it on the first call.
		/// </summary>
		static Delegate GetCreateImaSdkSettingsHandler ()
		{
			if (cb_createImaSdkSettings == null)
				cb_createImaSdkSettings = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_CreateImaSdkSettings);
			return cb_createImaSdkSettings;
		}

		/// <summary>
		/// Java callback that calls the managed CreateImaSdkSettings and returns the result as a
		/// new local reference.
		/// </summary>
		static IntPtr n_CreateImaSdkSettings (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Ads.Interactivemedia.V3.Api.ImaSdkFactory __this = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Interactivemedia.V3.Api.ImaSdkFactory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.CreateImaSdkSettings ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.ads.interactivemedia.v3.api']/class[@name='ImaSdkFactory']/method[@name='createImaSdkSettings' and count(parameter)=0]"
		[Register ("createImaSdkSettings", "()Lcom/google/ads/interactivemedia/v3/api/ImaSdkSettings;", "GetCreateImaSdkSettingsHandler")]
		public virtual unsafe global::Com.Google.Ads.Interactivemedia.V3.Api.IImaSdkSettings CreateImaSdkSettings ()
		{
			// Parameterless instance call returning ImaSdkSettings; the settings object can then
			// be passed to either CreateAdsLoader overload.
			const string __id = "createImaSdkSettings.()Lcom/google/ads/interactivemedia/v3/api/ImaSdkSettings;";
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Interactivemedia.V3.Api.IImaSdkSettings> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Cache for the createLiveStreamRequest callback delegate.
		/// </summary>
		static Delegate cb_createLiveStreamRequest_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Creates the delegate on first use; its marshal type takes two argument handles, one per
		/// string.
		/// </summary>
		static Delegate GetCreateLiveStreamRequest_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_createLiveStreamRequest_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_createLiveStreamRequest_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_CreateLiveStreamRequest_Ljava_lang_String_Ljava_lang_String_);
			return cb_createLiveStreamRequest_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Java callback: both Java string arguments are copied into managed strings before the
		/// managed method runs.
		/// </summary>
		static IntPtr n_CreateLiveStreamRequest_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Google.Ads.Interactivemedia.V3.Api.ImaSdkFactory __this = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Interactivemedia.V3.Api.ImaSdkFactory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.CreateLiveStreamRequest (p0, p1));
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.ads.interactivemedia.v3.api']/class[@name='ImaSdkFactory']/method[@name='createLiveStreamRequest' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register ("createLiveStreamRequest", "(Ljava/lang/String;Ljava/lang/String;)Lcom/google/ads/interactivemedia/v3/api/StreamRequest;", "GetCreateLiveStreamRequest_Ljava_lang_String_Ljava_lang_String_Handler")]
		public virtual unsafe global::Com.Google.Ads.Interactivemedia.V3.Api.IStreamRequest CreateLiveStreamRequest (string p0, string p1)
		{
			const string __id = "createLiveStreamRequest.(Ljava/lang/String;Ljava/lang/String;)Lcom/google/ads/interactivemedia/v3/api/StreamRequest;";
			// Each string argument gets its own new Java string; both are local references owned
			// by this method.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// Slot order follows the Java signature: the first string, then the second.
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				// Instance call returning a StreamRequest, which is taken over by the wrapper on
				// the next line.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Interactivemedia.V3.Api.IStreamRequest> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Both Java strings are deleted after the call; no GC.KeepAlive is needed, because
				// no wrapper handles were passed.
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.ads.interactivemedia.v3.api']/class[@name='ImaSdkFactory']/method[@name='createSdkOwnedPlayer' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='android.view.ViewGroup']]"
		[Obsolete ("deprecated")]
		[Register ("createSdkOwnedPlayer", "(Landroid/content/Context;Landroid/view/ViewGroup;)Lcom/google/ads/interactivemedia/v3/api/player/VideoAdPlayer;", "")]
		public static unsafe global::Com.Google.Ads.Interactivemedia.V3.Api.Player.IVideoAdPlayer CreateSdkOwnedPlayer (global::Android.Content.Context p0, global::Android.Views.ViewGroup p1)
		{
			// Static, deprecated method on the Java class returning a VideoAdPlayer for the given
			// context and view group; without a callback it cannot be overridden.
			const string __id = "createSdkOwnedPlayer.(Landroid/content/Context;Landroid/view/ViewGroup;)Lcom/google/ads/interactivemedia/v3/api/player/VideoAdPlayer;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// Context, then view group, in Java parameter order; a null argument is passed as
				// a Java null.
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				// Static call, so no target object is passed; the result is wrapped as
				// IVideoAdPlayer.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Interactivemedia.V3.Api.Player.IVideoAdPlayer> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Both wrappers stay reachable until the call has returned.
				GC.KeepAlive (p0);
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Cache for the callback of the deprecated no-argument createStreamDisplayContainer.
		/// </summary>
		static Delegate cb_createStreamDisplayContainer;
#pragma warning disable 0169
		[Obsolete]
		static Delegate GetCreateStreamDisplayContainerHandler ()
		{
			if (cb_createStreamDisplayContainer == null)
				cb_createStreamDisplayContainer = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_CreateStreamDisplayContainer);
			return cb_createStreamDisplayContainer;
		}

		/// <summary>
		/// Java callback that calls the managed CreateStreamDisplayContainer and returns the result
		/// as a new local reference.
		/// </summary>
		[Obsolete]
		static IntPtr n_CreateStreamDisplayContainer (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Ads.Interactivemedia.V3.Api.ImaSdkFactory __this = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Interactivemedia.V3.Api.ImaSdkFactory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.CreateStreamDisplayContainer ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.ads.interactivemedia.v3.api']/class[@name='ImaSdkFactory']/method[@name='createStreamDisplayContainer' and count(parameter)=0]"
		[Obsolete ("deprecated")]
		[Register ("createStreamDisplayContainer", "()Lcom/google/ads/interactivemedia/v3/api/StreamDisplayContainer;", "GetCreateStreamDisplayContainerHandler")]
		public virtual unsafe global::Com.Google.Ads.Interactivemedia.V3.Api.IStreamDisplayContainer CreateStreamDisplayContainer ()
		{
			// Parameterless deprecated instance overload; the static overload below takes a
			// ViewGroup and a VideoStreamPlayer.
			const string __id = "createStreamDisplayContainer.()Lcom/google/ads/interactivemedia/v3/api/StreamDisplayContainer;";
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Interactivemedia.V3.Api.IStreamDisplayContainer> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.ads.interactivemedia.v3.api']/class[@name='ImaSdkFactory']/method[@name='createStreamDisplayContainer' and count(parameter)=2 and parameter[1][@type='android.view.ViewGroup'] and parameter[2][@type='com.google.ads.interactivemedia.v3.api.player.VideoStreamPlayer']]"
		[Register ("createStreamDisplayContainer", "(Landroid/view/ViewGroup;Lcom/google/ads/interactivemedia/v3/api/player/VideoStreamPlayer;)Lcom/google/ads/interactivemedia/v3/api/StreamDisplayContainer;", "")]
		public static unsafe global::Com.Google.Ads.Interactivemedia.V3.Api.IStreamDisplayContainer CreateStreamDisplayContainer (global::Android.Views.ViewGroup p0, global::Com.Google.Ads.Interactivemedia.V3.Api.Player.IVideoStreamPlayer p1)
		{
			// Static overload whose key names VideoStreamPlayer, so the second argument has to be
			// the stream player interface and not IVideoAdPlayer.
			const string __id = "createStreamDisplayContainer.(Landroid/view/ViewGroup;Lcom/google/ads/interactivemedia/v3/api/player/VideoStreamPlayer;)Lcom/google/ads/interactivemedia/v3/api/StreamDisplayContainer;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// The stream player interface is cast to Java.Lang.Object to reach its handle;
				// implementations must derive from it, or the cast throws before Java is called.
				__args [1] = new JniArgumentValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				// Static call on the Java class; the result is wrapped as IStreamDisplayContainer.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Interactivemedia.V3.Api.IStreamDisplayContainer> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				GC.KeepAlive (p0);
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Cache for the createVodStreamRequest callback delegate.
		/// </summary>
		static Delegate cb_createVodStreamRequest_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Creates the delegate once; its marshal type takes three argument handles, one per
		/// string.
		/// </summary>
		static Delegate GetCreateVodStreamRequest_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_createVodStreamRequest_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_createVodStreamRequest_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_L) n_CreateVodStreamRequest_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_);
			return cb_createVodStreamRequest_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Java callback: it copies all three Java strings into managed strings and calls the
		/// managed three-string virtual method.
		/// </summary>
		static IntPtr n_CreateVodStreamRequest_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			global::Com.Google.Ads.Interactivemedia.V3.Api.ImaSdkFactory __this = global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Interactivemedia.V3.Api.ImaSdkFactory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			string p2 = JNIEnv.GetString (native_p2, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.CreateVodStreamRequest (p0, p1, p2));
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.ads.interactivemedia.v3.api']/class[@name='ImaSdkFactory']/method[@name='createVodStreamRequest' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String']]"
		[Register ("createVodStreamRequest", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)Lcom/google/ads/interactivemedia/v3/api/StreamRequest;", "GetCreateVodStreamRequest_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler")]
		public virtual unsafe global::Com.Google.Ads.Interactivemedia.V3.Api.IStreamRequest CreateVodStreamRequest (string p0, string p1, string p2)
		{
			// The key names three String parameters and a StreamRequest return, and must match the
			// Register attribute above.
			const string __id = "createVodStreamRequest.(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)Lcom/google/ads/interactivemedia/v3/api/StreamRequest;";
			// Three new Java strings, one per argument, are created before the try block and owned
			// by this method.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				// Slots follow argument order: p0, p1, then p2.
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue (native_p2);
				// Instance call on this factory's Java object returning a StreamRequest local
				// reference.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Google.Ads.Interactivemedia.V3.Api.IStreamRequest> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Each of the three local references is released after the call, whether it
				// returned or threw.
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
				JNIEnv.DeleteLocalRef (native_p2);
			}
		}
		
	}
}
