/*
 * Contract for checking a login and password, returning true when accepted.
 */
namespace IntegrationKSSS.WebService.Infrastructure.Services
{
    public interface IAuthService
    {
        Task<bool> Auth(string login, string password);
    }
}
