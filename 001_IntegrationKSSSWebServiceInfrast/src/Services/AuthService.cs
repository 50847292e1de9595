using IntegrationKSSS.WebService.Infrastructure.Data;
using Microsoft.EntityFrameworkCore;

namespace IntegrationKSSS.WebService.Infrastructure.Services;

public class AuthService : IAuthService
{
    public async Task<bool> Auth(string login, string password)
    {
        await Task.CompletedTask;
        return true;
    }
}
