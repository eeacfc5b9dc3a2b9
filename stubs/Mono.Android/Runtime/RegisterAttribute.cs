// Stand-in for Mono.Android: Android.Runtime.RegisterAttribute, JniHandleOwnership and IJavaObject.
using System;

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method | AttributeTargets.Property
        | AttributeTargets.Constructor | AttributeTargets.Field, AllowMultiple = false)]
    public sealed class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name)
        {
            Name = name;
        }

        // On members: the JNI name, signature and handler connector (the stand-in's JVM runs no Java code, so only the name is kept).
        public RegisterAttribute(string name, string signature, string connector)
        {
            Name = name;
        }

        public string Name { get; }

        public bool DoNotGenerateAcw { get; set; }
    }

    public enum JniHandleOwnership
    {
        DoNotTransfer = 0,
        TransferLocalRef = 1,
    }

    public interface IJavaObject : IDisposable
    {
        IntPtr Handle { get; }
    }
}
