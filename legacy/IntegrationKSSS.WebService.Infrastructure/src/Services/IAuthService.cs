/*
 * Contract for checking a login and password pair asynchronously; true means the pair is accepted.
 */
using System.Threading.Tasks;

namespace IntegrationKSSS.WebService.Infrastructure.Services;

public interface IAuthService
{
    public Task<bool> Auth(string login, string password);
}
