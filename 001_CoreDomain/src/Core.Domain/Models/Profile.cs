/*
 * Mutable user details as returned by IAppService.GetProfile, including a subscription flag and
 * the provider as a string.
 */
namespace Core.Domain.Models
{
    public class Profile
    {
        public string SubjectId { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public bool IsSubscribed { get; set; }
        public string Provider { get; set; }
        public string EmailAuth { get; set; }
        public string ExternalIdAuth { get; set; }
    }
}
