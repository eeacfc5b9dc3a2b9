// Stand-in for Mono.Android: Android.Runtime JNI surface (JValue, JNIEnv, JNINativeWrapper, XAPeerMembers) over the JVM stand-in.
using System;
using System.Runtime.InteropServices;

namespace Android.Runtime
{
    [StructLayout(LayoutKind.Explicit)]
    public struct JValue
    {
        [FieldOffset(0)] internal bool z;
        [FieldOffset(0)] internal int i;
        [FieldOffset(0)] internal long j;
        [FieldOffset(0)] internal float f;
        [FieldOffset(0)] internal double d;
        [FieldOffset(0)] internal IntPtr l;

        public JValue(bool value) : this() { z = value; }

        public JValue(int value) : this() { i = value; }

        public JValue(long value) : this() { j = value; }

        public JValue(float value) : this() { f = value; }

        public JValue(double value) : this() { d = value; }

        public JValue(IntPtr value) : this() { l = value; }

        public JValue(IJavaObject value) : this() { l = value == null ? IntPtr.Zero : value.Handle; }
    }

    public static class JNIEnv
    {
        public static bool IsInstanceOf(IntPtr obj, IntPtr clazz) => Jvm.IsInstanceOf(obj, clazz);

        public static string GetClassNameFromInstance(IntPtr obj) => Jvm.ClassOf(obj)?.Replace('/', '.');

        public static IntPtr GetObjectClass(IntPtr obj) => Jvm.FindClass(Jvm.ClassOf(obj));

        // The stand-in JVM keeps its objects for the life of the process; references need no counting.
        public static IntPtr NewGlobalRef(IntPtr obj) => obj;

        public static void DeleteGlobalRef(IntPtr obj)
        {
        }

        public static void DeleteLocalRef(IntPtr obj)
        {
        }

        /// <summary>
        /// The class is ignored here, so any name and signature give an ID; JNI's GetMethodID looks
        /// the method up in that class and throws when it is absent.
        /// </summary>
        public static IntPtr GetMethodID(IntPtr clazz, string name, string signature) => Jvm.MethodId(name, signature);

        public static unsafe IntPtr CallObjectMethod(IntPtr obj, IntPtr method) => Jvm.Invoke(obj, method, null).l;

        public static unsafe IntPtr CallObjectMethod(IntPtr obj, IntPtr method, JValue* args) => Jvm.Invoke(obj, method, args).l;

        public static unsafe void CallVoidMethod(IntPtr obj, IntPtr method) => Jvm.Invoke(obj, method, null);

        public static unsafe void CallVoidMethod(IntPtr obj, IntPtr method, JValue* args) => Jvm.Invoke(obj, method, args);

        public static unsafe bool CallBooleanMethod(IntPtr obj, IntPtr method) => Jvm.Invoke(obj, method, null).z;

        public static unsafe int CallIntMethod(IntPtr obj, IntPtr method) => Jvm.Invoke(obj, method, null).i;

        public static unsafe double CallDoubleMethod(IntPtr obj, IntPtr method, JValue* args) => Jvm.Invoke(obj, method, args).d;

        public static IntPtr NewString(string text) => text == null ? IntPtr.Zero : Jvm.NewObject("java/lang/String", text);

        /// <summary>
        /// transfer is ignored here; the Xamarin GetString also frees a local reference when told
        /// to transfer it.
        /// </summary>
        public static string GetString(IntPtr value, JniHandleOwnership transfer) => Jvm.ValueOf(value) as string;

        public static IntPtr ToLocalJniHandle(IJavaObject value) => value == null ? IntPtr.Zero : value.Handle;
    }

    public static class JNINativeWrapper
    {
        // Java never calls back into managed code here (the JVM stand-in holds no Java code), so no wrapping is needed.
        public static Delegate CreateDelegate(Delegate dlg) => dlg;
    }

    public class XAPeerMembers : Java.Interop.JniPeerMembers
    {
        public XAPeerMembers(string jniPeerTypeName, Type managedPeerType) : base(jniPeerTypeName, managedPeerType)
        {
        }
    }
}
