/*
 * Returns true when a SYS_USER row and an RNDT_USER row share the given login and the SYS_USER
 * password equals the given one. EF turns the interpolated values into SQL parameters. Each call
 * opens and disposes its own context.
 */
using IntegrationKSSS.WebService.Infrastructure.Data;
using Microsoft.EntityFrameworkCore;

namespace IntegrationKSSS.WebService.Infrastructure.Services;

public class AuthService : IAuthService
{
    public async Task<bool> Auth(string login, string password)
    {
        using var db = new LorriVioDbContext();
        return await db.Database
            .SqlQuery<int>($"SELECT CASE WHEN EXISTS(SELECT 1 FROM FRITOMES3_ENT2.SYS_USER A, FRITOMES3_ENT2.RNDT_USER B WHERE A.LOGIN = B.LOGIN AND B.LOGIN = {login} AND A.PASSWORD = {password}) THEN 1 ELSE 0 END AS \"Value\"")
            .SingleAsync() == 1;
    }
}
