/*
 * Four explicitly numbered states; NotLoaded is 0 and is therefore the default value.
 */
namespace Core.Domain.Exceptions
{
    public enum PreloadedMediaStatus
    {
        NotLoaded = 0,
        Loaded = 1,
        AuthRequired = 2,
        PremiumRequired = 3
    }
}
