// Stand-in for Mono.Android: Java.Lang.Boolean, Java.Lang.Integer and Java.Lang.Enum; boxed values live on the JVM object.
using System;
using Android.Runtime;

namespace Java.Lang
{
    [Register("java/lang/Boolean", DoNotGenerateAcw = true)]
    public sealed class Boolean : Object
    {
        public Boolean(bool value) : base(Jvm.NewObject("java/lang/Boolean", value), JniHandleOwnership.TransferLocalRef)
        {
        }

        public Boolean(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        public bool BooleanValue() => Jvm.ValueOf(Handle) is bool value && value;

        public override string ToString() => BooleanValue() ? "true" : "false";
    }

    [Register("java/lang/Integer", DoNotGenerateAcw = true)]
    public sealed class Integer : Object
    {
        public Integer(int value) : base(Jvm.NewObject("java/lang/Integer", value), JniHandleOwnership.TransferLocalRef)
        {
        }

        public Integer(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        /// <summary>
        /// An object holding no int gives 0 here; the binding instead calls Java's intValue() on
        /// the object.
        /// </summary>
        public int IntValue() => Jvm.ValueOf(Handle) is int value ? value : 0;

        public override string ToString() => IntValue().ToString(System.Globalization.CultureInfo.InvariantCulture);
    }

    [Register("java/lang/Enum", DoNotGenerateAcw = true)]
    public abstract class Enum : Object
    {
        protected Enum(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }
    }
}
