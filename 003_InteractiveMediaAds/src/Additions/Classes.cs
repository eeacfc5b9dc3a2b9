// Binding-generator output for the IMA binding: the Java enums and classes (StreamRequest$StreamFormat, FriendlyObstructionPurpose, AdMediaInfo, VideoProgressUpdate).
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Google.Ads.Interactivemedia.V3.Api {

	[Register ("com/google/ads/interactivemedia/v3/api/StreamRequest$StreamFormat", DoNotGenerateAcw=true)]
	public sealed partial class StreamRequestStreamFormat : global::Java.Lang.Enum {
		/// <summary>
		/// _members identifies the Java enum class by its JNI name and is shared by the static
		/// field reads and by the JniPeerMembers and threshold overrides below.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/google/ads/interactivemedia/v3/api/StreamRequest$StreamFormat", typeof (StreamRequestStreamFormat));

		/// <summary>
		/// DoNotGenerateAcw=true on the class means no Android Callable Wrapper is generated,
		/// because the Java class already exists.
		/// </summary>
		[Register ("DASH")]
		public static StreamRequestStreamFormat Dash {
			// Each read of Dash goes through Field, so every access performs a fresh JNI static
			// field lookup instead of caching.
			get { return Field ("DASH.Lcom/google/ads/interactivemedia/v3/api/StreamRequest$StreamFormat;"); }
		}

		/// <summary>
		/// Hls is read through Field in the same way as Dash.
		/// </summary>
		[Register ("HLS")]
		public static StreamRequestStreamFormat Hls {
			get { return Field ("HLS.Lcom/google/ads/interactivemedia/v3/api/StreamRequest$StreamFormat;"); }
		}

		/// <summary>
		/// Field takes an id of the form "NAME.signature", such as
		/// "HLS.Lcom/google/ads/interactivemedia/v3/api/StreamRequest$StreamFormat;".
		/// </summary>
		static StreamRequestStreamFormat Field (string __id)
		{
			var __v = _members.StaticFields.GetObjectValue (__id);
			// TransferLocalRef hands ownership of the local JNI reference to the managed wrapper,
			// so the wrapper is responsible for releasing it.
			return global::Java.Lang.Object.GetObject<StreamRequestStreamFormat> (__v.Handle, JniHandleOwnership.TransferLocalRef);
		}

		public override JniPeerMembers JniPeerMembers { get { return _members; } }

		/// <summary>
		/// The base Java.Lang.Object uses ThresholdClass and ThresholdType to tell whether a call
		/// comes from this exact bound type or from a subclass.
		/// </summary>
		protected override IntPtr ThresholdClass { get { return _members.JniPeerType.PeerReference.Handle; } }

		protected override Type ThresholdType { get { return _members.ManagedPeerType; } }

		/// <summary>
		/// The constructor is internal and the class is sealed, so instances only come from
		/// existing Java handles.
		/// </summary>
		internal StreamRequestStreamFormat (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}

	[Register ("com/google/ads/interactivemedia/v3/api/FriendlyObstructionPurpose", DoNotGenerateAcw=true)]
	public sealed partial class FriendlyObstructionPurpose : global::Java.Lang.Enum {
		/// <summary>
		/// _members identifies FriendlyObstructionPurpose's Java class by its JNI name, the same
		/// way as StreamRequestStreamFormat.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/google/ads/interactivemedia/v3/api/FriendlyObstructionPurpose", typeof (FriendlyObstructionPurpose));

		public override JniPeerMembers JniPeerMembers { get { return _members; } }

		protected override IntPtr ThresholdClass { get { return _members.JniPeerType.PeerReference.Handle; } }

		protected override Type ThresholdType { get { return _members.ManagedPeerType; } }

		internal FriendlyObstructionPurpose (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}

namespace Com.Google.Ads.Interactivemedia.V3.Api.Player {

	[Register ("com/google/ads/interactivemedia/v3/api/player/AdMediaInfo", DoNotGenerateAcw=true)]
	public partial class AdMediaInfo : global::Java.Lang.Object {
		/// <summary>
		/// AdMediaInfo is not sealed, and its handle constructor is protected.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/google/ads/interactivemedia/v3/api/player/AdMediaInfo", typeof (AdMediaInfo));

		public override JniPeerMembers JniPeerMembers { get { return _members; } }

		protected override IntPtr ThresholdClass { get { return _members.JniPeerType.PeerReference.Handle; } }

		protected override Type ThresholdType { get { return _members.ManagedPeerType; } }

		/// <summary>
		/// This constructor lets subclasses and the runtime wrap an existing Java object without
		/// creating a new one.
		/// </summary>
		protected AdMediaInfo (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}

	[Register ("com/google/ads/interactivemedia/v3/api/player/VideoProgressUpdate", DoNotGenerateAcw=true)]
	public partial class VideoProgressUpdate : global::Java.Lang.Object {
		/// <summary>
		/// VideoProgressUpdate follows the same peer pattern as AdMediaInfo.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/google/ads/interactivemedia/v3/api/player/VideoProgressUpdate", typeof (VideoProgressUpdate));

		public override JniPeerMembers JniPeerMembers { get { return _members; } }

		protected override IntPtr ThresholdClass { get { return _members.JniPeerType.PeerReference.Handle; } }

		protected override Type ThresholdType { get { return _members.ManagedPeerType; } }

		protected VideoProgressUpdate (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}
