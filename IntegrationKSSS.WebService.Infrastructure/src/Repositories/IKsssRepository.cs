/*
 * Contract for storing one request's string key-value data.
 */
namespace IntegrationKSSS.WebService.Infrastructure.Repositories
{
    public interface IKsssRepository
    {
        Task<string> WriteKsssData(Dictionary<string, string> ksss);
    }
}
