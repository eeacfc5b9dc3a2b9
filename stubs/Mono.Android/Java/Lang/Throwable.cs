// Stand-in for Mono.Android: Java.Lang.Throwable, a Java exception that is also a System.Exception.
using System;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang
{
    [Register("java/lang/Throwable", DoNotGenerateAcw = true)]
    public class Throwable : Exception, IJavaObject, IJavaPeerable
    {
        private static readonly JniPeerMembers _members = new XAPeerMembers("java/lang/Throwable", typeof(Throwable));

        public Throwable() : this(null, null)
        {
        }

        public Throwable(string message) : this(message, null)
        {
        }

        public Throwable(string message, Throwable cause) : base(message, cause)
        {
            Handle = Jvm.NewPeer(this);
        }

        public Throwable(IntPtr handle, JniHandleOwnership transfer)
        {
            Handle = Jvm.AddPeer(this, handle);
        }

        public IntPtr Handle { get; private set; }

        public JniObjectReference PeerReference => new JniObjectReference(Handle);

        public virtual JniPeerMembers JniPeerMembers => _members;

        public virtual Throwable Cause => InnerException as Throwable;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            Handle = Jvm.RemovePeer(this);
        }
    }
}
