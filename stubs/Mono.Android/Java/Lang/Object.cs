// Stand-in for Mono.Android: Java.Lang.Object, the managed peer of a Java object in the JVM stand-in.
using System;
using System.Reflection;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang
{
    [Register("java/lang/Object", DoNotGenerateAcw = true)]
    public class Object : IJavaObject, IJavaPeerable
    {
        private static readonly JniPeerMembers _members = new XAPeerMembers("java/lang/Object", typeof(Object));

        // A managed subclass (renderer, listener, view) gets a new Java object of its own.
        public Object()
        {
            Handle = Jvm.NewPeer(this);
        }

        public Object(IntPtr handle, JniHandleOwnership transfer)
        {
            Handle = Jvm.AddPeer(this, handle);
        }

        public IntPtr Handle { get; private set; }

        public JniObjectReference PeerReference => new JniObjectReference(Handle);

        public virtual JniPeerMembers JniPeerMembers => _members;

        protected virtual IntPtr ThresholdClass => _members.JniPeerType.PeerReference.Handle;

        protected virtual Type ThresholdType => _members.ManagedPeerType;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            Handle = Jvm.RemovePeer(this);
        }

        // Java's default equals(): the same Java object, whichever peer stands for it.
        public override bool Equals(object obj) => obj is IJavaObject other && Handle != IntPtr.Zero && other.Handle == Handle;

        public override int GetHashCode() => Handle.GetHashCode();

        public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
            => GetObject<T>(handle, transfer);

        // The peer already bound to the handle, else a new one: the binding class known for the object's Java type,
        // or for an interface its <Name>Invoker.
        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
        {
            if (handle == IntPtr.Zero)
                return null;
            if (Jvm.PeerOf(handle) is T peer)
                return peer;
            var type = typeof(T);
            if (type.IsInterface)
            {
                type = type.Assembly.GetType(type.FullName + "Invoker")
                    ?? throw new NotSupportedException($"No invoker for {typeof(T).FullName}");
            }
            else
            {
                type = Jvm.BindingsOf(Jvm.ClassOf(handle) ?? string.Empty)
                    .Find(t => !t.IsInterface && !t.IsAbstract && type.IsAssignableFrom(t)) ?? type;
            }
            return (T)Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                null, new object[] { handle, transfer }, null);
        }
    }
}
