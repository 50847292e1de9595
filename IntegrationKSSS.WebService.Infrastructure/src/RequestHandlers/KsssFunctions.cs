/*
 * Handles POST "ksss": the request body binds to a string dictionary, the repository is taken from
 * the container, and the repository's message is returned in a 200 response.
 */
using IntegrationKSSS.WebService.Infrastructure.Cryptography;
using IntegrationKSSS.WebService.Infrastructure.Models;
using IntegrationKSSS.WebService.Infrastructure.Repositories;
using Microsoft.AspNetCore.Http;

namespace IntegrationKSSS.WebService.Infrastructure.RequestHandlers
{
    internal static class KsssFunctions
    {
        internal static async Task<IResult> WriteKsss(IKsssRepository ksssRepository, Dictionary<string, string> ksss)
        {
            var message = await ksssRepository.WriteKsssData(ksss);
            return Results.Ok(message);
        }
    }
}
