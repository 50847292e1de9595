/*
 * A null dictionary is rejected with ArgumentException. Any other input completes with an empty
 * string, and the dictionary's contents are not read.
 */
using IntegrationKSSS.WebService.Infrastructure.Data;

namespace IntegrationKSSS.WebService.Infrastructure.Repositories;

public class KsssRepository : KsssRepositoryBase, IKsssRepository
{
    public async Task<string> WriteKsssData(Dictionary<string, string> ksssDictionary)
    {
        if(ksssDictionary == null)
            throw new ArgumentException($"{nameof(ksssDictionary)} is not initialiazed");

        await Task.CompletedTask;
        return string.Empty;
    }
}
