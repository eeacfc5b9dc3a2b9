/*
 * Numeric error codes carried by ApiException, numbered explicitly from 1 to 5.
 */
namespace Core.Domain.Exceptions
{
    public enum AppErrorCode
    {
        StreamNotFound = 1,
        StreamOffline = 2,
        ContentNotSupported = 3,
        InternalError = 4,
        ResourceNotFound = 5
    }
}
