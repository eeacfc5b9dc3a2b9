// Binding-generator output for the IMA binding: invokers of the interfaces the factory returns that have no generated file in the tree.
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Google.Ads.Interactivemedia.V3.Api {

	[Register ("com/google/ads/interactivemedia/v3/api/AdDisplayContainer", DoNotGenerateAcw=true)]
	internal partial class IAdDisplayContainerInvoker : global::Java.Lang.Object, IAdDisplayContainer {
		/// <summary>
		/// Each invoker's _members is keyed by the interface's JNI name. Validate checks incoming
		/// handles against that class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/google/ads/interactivemedia/v3/api/AdDisplayContainer", typeof (IAdDisplayContainerInvoker));

		/// <summary>
		/// JniPeerMembers exposes the shared _members to the Java.Interop infrastructure.
		/// </summary>
		public override JniPeerMembers JniPeerMembers { get { return _members; } }

		protected override IntPtr ThresholdClass { get { return _members.JniPeerType.PeerReference.Handle; } }

		protected override Type ThresholdType { get { return _members.ManagedPeerType; } }

		/// <summary>
		/// Validate runs inside the base(...) argument, before the base constructor. A handle whose
		/// Java object does not implement AdDisplayContainer therefore throws before any managed
		/// peer is built around it.
		/// </summary>
		public IAdDisplayContainerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (InvokerSupport.Validate (handle, _members), transfer)
		{
		}
	}

	[Register ("com/google/ads/interactivemedia/v3/api/AdsLoader", DoNotGenerateAcw=true)]
	internal partial class IAdsLoaderInvoker : global::Java.Lang.Object, IAdsLoader {
		/// <summary>
		/// IAdsLoaderInvoker repeats the AdDisplayContainer pattern; only the JNI name and the
		/// interface it implements differ.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/google/ads/interactivemedia/v3/api/AdsLoader", typeof (IAdsLoaderInvoker));

		public override JniPeerMembers JniPeerMembers { get { return _members; } }

		protected override IntPtr ThresholdClass { get { return _members.JniPeerType.PeerReference.Handle; } }

		protected override Type ThresholdType { get { return _members.ManagedPeerType; } }

		/// <summary>
		/// A Java object that is not an AdsLoader throws InvalidCastException here.
		/// </summary>
		public IAdsLoaderInvoker (IntPtr handle, JniHandleOwnership transfer) : base (InvokerSupport.Validate (handle, _members), transfer)
		{
		}
	}

	[Register ("com/google/ads/interactivemedia/v3/api/AdsRenderingSettings", DoNotGenerateAcw=true)]
	internal partial class IAdsRenderingSettingsInvoker : global::Java.Lang.Object, IAdsRenderingSettings {
		/// <summary>
		/// The class is registered under the AdsRenderingSettings interface name with
		/// DoNotGenerateAcw=true, so no Java wrapper class is emitted for it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/google/ads/interactivemedia/v3/api/AdsRenderingSettings", typeof (IAdsRenderingSettingsInvoker));

		public override JniPeerMembers JniPeerMembers { get { return _members; } }

		protected override IntPtr ThresholdClass { get { return _members.JniPeerType.PeerReference.Handle; } }

		protected override Type ThresholdType { get { return _members.ManagedPeerType; } }

		/// <summary>
		/// Like the other invokers, the constructor is public and takes the handle and an ownership
		/// mode.
		/// </summary>
		public IAdsRenderingSettingsInvoker (IntPtr handle, JniHandleOwnership transfer) : base (InvokerSupport.Validate (handle, _members), transfer)
		{
		}
	}

	[Register ("com/google/ads/interactivemedia/v3/api/AdsRequest", DoNotGenerateAcw=true)]
	internal partial class IAdsRequestInvoker : global::Java.Lang.Object, IAdsRequest {
		/// <summary>
		/// The same invoker pattern is applied to AdsRequest.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/google/ads/interactivemedia/v3/api/AdsRequest", typeof (IAdsRequestInvoker));

		public override JniPeerMembers JniPeerMembers { get { return _members; } }

		protected override IntPtr ThresholdClass { get { return _members.JniPeerType.PeerReference.Handle; } }

		protected override Type ThresholdType { get { return _members.ManagedPeerType; } }

		public IAdsRequestInvoker (IntPtr handle, JniHandleOwnership transfer) : base (InvokerSupport.Validate (handle, _members), transfer)
		{
		}
	}

	[Register ("com/google/ads/interactivemedia/v3/api/CompanionAdSlot", DoNotGenerateAcw=true)]
	internal partial class ICompanionAdSlotInvoker : global::Java.Lang.Object, ICompanionAdSlot {
		/// <summary>
		/// ICompanionAdSlotInvoker is the invoker the ICompanionAdSlot interface names, so
		/// CompanionSlots elements can be wrapped through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/google/ads/interactivemedia/v3/api/CompanionAdSlot", typeof (ICompanionAdSlotInvoker));

		public override JniPeerMembers JniPeerMembers { get { return _members; } }

		protected override IntPtr ThresholdClass { get { return _members.JniPeerType.PeerReference.Handle; } }

		protected override Type ThresholdType { get { return _members.ManagedPeerType; } }

		public ICompanionAdSlotInvoker (IntPtr handle, JniHandleOwnership transfer) : base (InvokerSupport.Validate (handle, _members), transfer)
		{
		}
	}

	[Register ("com/google/ads/interactivemedia/v3/api/FriendlyObstruction", DoNotGenerateAcw=true)]
	internal partial class IFriendlyObstructionInvoker : global::Java.Lang.Object, IFriendlyObstruction {
		/// <summary>
		/// IFriendlyObstructionInvoker backs the IFriendlyObstruction values passed to
		/// RegisterFriendlyObstruction.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/google/ads/interactivemedia/v3/api/FriendlyObstruction", typeof (IFriendlyObstructionInvoker));

		public override JniPeerMembers JniPeerMembers { get { return _members; } }

		protected override IntPtr ThresholdClass { get { return _members.JniPeerType.PeerReference.Handle; } }

		protected override Type ThresholdType { get { return _members.ManagedPeerType; } }

		public IFriendlyObstructionInvoker (IntPtr handle, JniHandleOwnership transfer) : base (InvokerSupport.Validate (handle, _members), transfer)
		{
		}
	}

	[Register ("com/google/ads/interactivemedia/v3/api/ImaSdkSettings", DoNotGenerateAcw=true)]
	internal partial class IImaSdkSettingsInvoker : global::Java.Lang.Object, IImaSdkSettings {
		/// <summary>
		/// The same invoker pattern is applied to ImaSdkSettings.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/google/ads/interactivemedia/v3/api/ImaSdkSettings", typeof (IImaSdkSettingsInvoker));

		public override JniPeerMembers JniPeerMembers { get { return _members; } }

		protected override IntPtr ThresholdClass { get { return _members.JniPeerType.PeerReference.Handle; } }

		protected override Type ThresholdType { get { return _members.ManagedPeerType; } }

		public IImaSdkSettingsInvoker (IntPtr handle, JniHandleOwnership transfer) : base (InvokerSupport.Validate (handle, _members), transfer)
		{
		}
	}

	/// <summary>
	/// InvokerSupport is shared by every invoker in both namespaces of this file.
	/// </summary>
	static class InvokerSupport {
		/// <summary>
		/// Validate returns its input unchanged, so it can sit inline in a base(...) call. Its only
		/// effect is to throw when the class check fails.
		/// </summary>
		internal static IntPtr Validate (IntPtr handle, JniPeerMembers members)
		{
			// IsInstanceOf tests the handle against the interface class held in members. The error
			// message gives the object's runtime Java class and the target name with '/' turned
			// into '.', so "com/google/ads/interactivemedia/v3/api/AdsLoader" is shown as
			// "com.google.ads.interactivemedia.v3.api.AdsLoader".
			if (!JNIEnv.IsInstanceOf (handle, members.JniPeerType.PeerReference.Handle))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), members.JniPeerTypeName.Replace ('/', '.')));
			return handle;
		}
	}
}

namespace Com.Google.Ads.Interactivemedia.V3.Api.Player {

	[Register ("com/google/ads/interactivemedia/v3/api/player/VideoAdPlayer", DoNotGenerateAcw=true)]
	internal partial class IVideoAdPlayerInvoker : global::Java.Lang.Object, IVideoAdPlayer {
		/// <summary>
		/// This invoker lives in the Player namespace but still calls InvokerSupport.Validate from
		/// the Api namespace, which is an enclosing namespace and so in scope.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/google/ads/interactivemedia/v3/api/player/VideoAdPlayer", typeof (IVideoAdPlayerInvoker));

		public override JniPeerMembers JniPeerMembers { get { return _members; } }

		protected override IntPtr ThresholdClass { get { return _members.JniPeerType.PeerReference.Handle; } }

		protected override Type ThresholdType { get { return _members.ManagedPeerType; } }

		/// <summary>
		/// A handle whose Java object is not a VideoAdPlayer is rejected before the peer is built.
		/// </summary>
		public IVideoAdPlayerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (InvokerSupport.Validate (handle, _members), transfer)
		{
		}
	}

	[Register ("com/google/ads/interactivemedia/v3/api/player/VideoStreamPlayer", DoNotGenerateAcw=true)]
	internal partial class IVideoStreamPlayerInvoker : global::Java.Lang.Object, IVideoStreamPlayer {
		/// <summary>
		/// IVideoStreamPlayerInvoker wraps what IStreamDisplayContainer.VideoStreamPlayer returns.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/google/ads/interactivemedia/v3/api/player/VideoStreamPlayer", typeof (IVideoStreamPlayerInvoker));

		public override JniPeerMembers JniPeerMembers { get { return _members; } }

		protected override IntPtr ThresholdClass { get { return _members.JniPeerType.PeerReference.Handle; } }

		protected override Type ThresholdType { get { return _members.ManagedPeerType; } }

		/// <summary>
		/// A handle whose Java object is not a VideoStreamPlayer throws InvalidCastException before
		/// any peer is built.
		/// </summary>
		public IVideoStreamPlayerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (InvokerSupport.Validate (handle, _members), transfer)
		{
		}
	}
}
