/*
 * Maps POST api/ksss/write_ksss_data. The endpoint binds a JSON object body to a string dictionary
 * and resolves IKsssRepository from services. It returns the repository's string in a 200
 * response. The Produces calls only describe possible responses for endpoint metadata such as
 * Swagger.
 */
using IntegrationKSSS.WebService.Infrastructure.Repositories;
using Microsoft.AspNetCore.Mvc;

namespace IntegrationKSSS.WebService.Infrastructure.RequestHandlers;

static internal class KsssFunctions
{
    public static void Register(WebApplication webApplication)
    {
        webApplication.MapPost("api/ksss/write_ksss_data", async (IKsssRepository ksssRepository, Dictionary<string, string> ksss) =>
        {
            ArgumentNullException.ThrowIfNull(ksss, nameof(ksss));
            
            return Results.Ok(await ksssRepository.WriteKsssData(ksss));
        })
        .Produces<string>(StatusCodes.Status200OK)
        .Produces<string>(StatusCodes.Status500InternalServerError)
        .Produces<string>(StatusCodes.Status401Unauthorized)
        .Produces<string>(StatusCodes.Status400BadRequest);
    }
}
