/*
 * Sign-in providers passed to IAppService.SignIn; Facebook is the default value.
 */
namespace Core.Domain.Models
{
    public enum Loginprovider
    {
        Facebook,
        Google
    }
}
