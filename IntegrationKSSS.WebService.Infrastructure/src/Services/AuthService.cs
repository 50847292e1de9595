/*
 * Checks a login and password with one raw SQL query over the context's connection. The result is
 * true only when a SYS_USER row and an RNDT_USER row share the login and the SYS_USER password
 * equals the given text.
 */
using IntegrationKSSS.WebService.Infrastructure.Data;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace IntegrationKSSS.WebService.Infrastructure.Services
{    
    public class AuthService : IAuthService
    {
        public async Task<bool> Auth(string login, string password)
        {
            var query = "SELECT CASE WHEN EXISTS(SELECT 1 FROM FRITOMES3_ENT2.SYS_USER A, FRITOMES3_ENT2.RNDT_USER B WHERE A.LOGIN = B.LOGIN AND B.LOGIN = @login AND A.PASSWORD = @password) THEN 1 ELSE 0 END";
            // Login and password are sent as named command parameters, never joined into the SQL
            // text.
            var parameters = new Dictionary<string, object> { { "@login", login }, { "@password", password } };
            using var db = new LorriVioDbContext();            
            using var con = db.Database.GetDbConnection();           
            con.Open();
            using var command = con.CreateCommand();            
            command.CommandText = query;
            command.CommandType = System.Data.CommandType.Text;
            if (parameters != null)
            {
                foreach (var param in parameters)
                {
                    var dbParameter = command.CreateParameter();
                    dbParameter.ParameterName = param.Key;
                    dbParameter.Value = param.Value;
                    command.Parameters.Add(dbParameter);
                }
            }
            var count = await command.ExecuteScalarAsync();
            // The CASE expression yields 1 or 0; a null scalar is also treated as a failed check.
            if (count == null)
            {
                return false;
            }
            return Convert.ToInt32(count) == 1;            
        }
    }
}
