// Stand-in for Xamarin.Essentials: DeviceInfo (idiom from QUASABEX_IDIOM), AppInfo, DeviceDisplay and Connectivity (QUASABEX_NETWORK).
using System;

namespace Xamarin.Essentials
{
    public readonly record struct DeviceIdiom
    {
        private readonly string _name;

        private DeviceIdiom(string name)
        {
            _name = name;
        }

        public static DeviceIdiom Phone { get; } = new DeviceIdiom("Phone");

        public static DeviceIdiom TV { get; } = new DeviceIdiom("TV");

        public override string ToString() => _name ?? string.Empty;
    }

    public readonly struct DevicePlatform
    {
        private readonly string _name;

        private DevicePlatform(string name)
        {
            _name = name;
        }

        public static DevicePlatform Android { get; } = new DevicePlatform("Android");

        public override string ToString() => _name ?? string.Empty;
    }

    public enum DeviceType
    {
        Physical
    }

    public static class DeviceInfo
    {
        public static DeviceIdiom Idiom =>
            string.Equals(Environment.GetEnvironmentVariable("QUASABEX_IDIOM"), "TV", StringComparison.OrdinalIgnoreCase)
                ? DeviceIdiom.TV
                : DeviceIdiom.Phone;

        /// <summary>
        /// Model, manufacturer, name and version are fixed values here; Xamarin.Essentials reports
        /// the running device's own.
        /// </summary>
        public static string Model => Idiom == DeviceIdiom.TV ? "StandIn TV 1" : "StandIn Phone 1";

        public static string Manufacturer => "QuasaBex";

        public static string Name => Idiom == DeviceIdiom.TV ? "Living room TV" : "Test phone";

        public static string VersionString => "11";

        public static DevicePlatform Platform => DevicePlatform.Android;

        public static DeviceType DeviceType => DeviceType.Physical;
    }

    public static class AppInfo
    {
        public static string VersionString => "1.0";

        public static string BuildString => "1";
    }

    public enum DisplayOrientation
    {
        Portrait,
        Landscape
    }

    public readonly struct DisplayInfo
    {
        public DisplayInfo(DisplayOrientation orientation)
        {
            Orientation = orientation;
        }

        public DisplayOrientation Orientation { get; }
    }

    public static class DeviceDisplay
    {
        /// <summary>
        /// Always portrait here; Xamarin.Essentials reports the current orientation along with size
        /// and density.
        /// </summary>
        public static DisplayInfo MainDisplayInfo => new DisplayInfo(DisplayOrientation.Portrait);
    }

    public enum NetworkAccess
    {
        None,
        Internet
    }

    public static class Connectivity
    {
        public static NetworkAccess NetworkAccess =>
            string.Equals(Environment.GetEnvironmentVariable("QUASABEX_NETWORK"), "None", StringComparison.OrdinalIgnoreCase)
                ? NetworkAccess.None
                : NetworkAccess.Internet;
    }
}
