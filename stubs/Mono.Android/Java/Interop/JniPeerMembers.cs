// Stand-in for Mono.Android: Java.Interop peer members (JniPeerMembers, JniType, JniObjectReference, JniArgumentValue, IJavaPeerable).
using System;
using Android.Runtime;

namespace Java.Interop
{
    public interface IJavaPeerable
    {
        JniObjectReference PeerReference { get; }

        JniPeerMembers JniPeerMembers { get; }
    }

    public readonly struct JniObjectReference
    {
        public JniObjectReference(IntPtr handle)
        {
            Handle = handle;
        }

        public IntPtr Handle { get; }
    }

    // Laid out as a JValue: the members pass an argument array on as JValue*.
    public struct JniArgumentValue
    {
        internal JValue Value;

        public JniArgumentValue(IntPtr value) { Value = new JValue(value); }
    }

    public sealed class JniType
    {
        private IntPtr _handle;

        public JniType(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public JniObjectReference PeerReference
        {
            get
            {
                // The class is found on first use in this stub; the JniType constructor in
                // Java.Interop finds it at once and throws when it does not exist.
                if (_handle == IntPtr.Zero)
                    _handle = Jvm.FindClass(Name);
                return new JniObjectReference(_handle);
            }
        }
    }

    public class JniPeerMembers
    {
        private JniType _peerType;

        public JniPeerMembers(string jniPeerTypeName, Type managedPeerType)
        {
            JniPeerTypeName = jniPeerTypeName;
            ManagedPeerType = managedPeerType;
            StaticMethods = new JniStaticMethods(this);
            InstanceMethods = new JniInstanceMethods(this);
            StaticFields = new JniStaticFields(this);
        }

        public string JniPeerTypeName { get; }

        public Type ManagedPeerType { get; }

        public JniType JniPeerType => _peerType ??= new JniType(JniPeerTypeName);

        public JniStaticMethods StaticMethods { get; }

        public JniInstanceMethods InstanceMethods { get; }

        public JniStaticFields StaticFields { get; }

        // "name.signature" as the binding encodes a member.
        internal static (string Name, string Signature) Split(string encodedMember)
        {
            int dot = encodedMember.IndexOf('.');
            return (encodedMember.Substring(0, dot), encodedMember.Substring(dot + 1));
        }

        public sealed class JniStaticMethods
        {
            private readonly JniPeerMembers _members;

            internal JniStaticMethods(JniPeerMembers members)
            {
                _members = members;
            }

            public unsafe JniObjectReference InvokeObjectMethod(string encodedMember, JniArgumentValue* parameters)
            {
                var (name, signature) = Split(encodedMember);
                // The method is looked up by name and signature on every call here; Java.Interop
                // caches the method ID for each encoded member.
                var result = Jvm.Invoke(_members.JniPeerType.PeerReference.Handle, name, signature, (JValue*)parameters);
                return new JniObjectReference(result.l);
            }
        }

        public sealed class JniInstanceMethods
        {
            private readonly JniPeerMembers _members;

            internal JniInstanceMethods(JniPeerMembers members)
            {
                _members = members;
            }

            public unsafe JniObjectReference InvokeVirtualObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
            {
                var (name, signature) = Split(encodedMember);
                var result = Jvm.Invoke(self.PeerReference.Handle, name, signature, (JValue*)parameters);
                return new JniObjectReference(result.l);
            }
        }

        public sealed class JniStaticFields
        {
            private readonly JniPeerMembers _members;

            internal JniStaticFields(JniPeerMembers members)
            {
                _members = members;
            }

            public JniObjectReference GetObjectValue(string encodedMember)
            {
                var (name, type) = Split(encodedMember);
                return new JniObjectReference(Jvm.GetField(_members.JniPeerType.PeerReference.Handle, name, type).l);
            }
        }
    }
}
