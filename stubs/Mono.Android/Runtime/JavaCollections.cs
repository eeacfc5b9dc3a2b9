// Stand-in for Mono.Android: Android.Runtime JavaDictionary/JavaList/JavaCollection, Java collections held by the JVM stand-in.
using System;
using System.Collections.Generic;

namespace Android.Runtime
{
    public static class JavaDictionary<K, V>
    {
        /// <summary>
        /// transfer is ignored here; the real FromJniHandle builds a JavaDictionary wrapper that
        /// takes or copies the reference as the ownership says.
        /// </summary>
        public static IDictionary<K, V> FromJniHandle(IntPtr handle, JniHandleOwnership transfer)
            => JavaCollection<KeyValuePair<K, V>>.Contents(handle, () => new Dictionary<K, V>()) as IDictionary<K, V>;

        public static IntPtr ToLocalJniHandle(IDictionary<K, V> dictionary)
            => dictionary == null ? IntPtr.Zero : Jvm.NewObject("java/util/HashMap", new Dictionary<K, V>(dictionary));
    }

    public static class JavaList<T>
    {
        public static IList<T> FromJniHandle(IntPtr handle, JniHandleOwnership transfer)
            => JavaCollection<T>.Contents(handle, () => new List<T>()) as IList<T>;

        public static IntPtr ToLocalJniHandle(IList<T> list)
            => list == null ? IntPtr.Zero : Jvm.NewObject("java/util/ArrayList", new List<T>(list));
    }

    public static class JavaCollection<T>
    {
        public static ICollection<T> FromJniHandle(IntPtr handle, JniHandleOwnership transfer)
            => Contents(handle, () => new List<T>()) as ICollection<T>;

        public static IntPtr ToLocalJniHandle(ICollection<T> collection)
            => collection == null ? IntPtr.Zero : Jvm.NewObject("java/util/ArrayList", new List<T>(collection));

        // The Java collection's contents (live, as the real wrappers are); one the JVM made empty gets them on first use.
        internal static object Contents(IntPtr handle, Func<object> empty)
        {
            if (handle == IntPtr.Zero)
                return null;
            return Jvm.ValueOf(handle) ?? Jvm.SetValue(handle, empty());
        }
    }
}
