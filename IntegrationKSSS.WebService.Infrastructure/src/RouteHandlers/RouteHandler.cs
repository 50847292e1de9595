/*
 * Maps POST "ksss" to KsssFunctions.WriteKsss and requires an authenticated user, which the
 * "Basic" scheme supplies.
 */
using IntegrationKSSS.WebService.Infrastructure.RequestHandlers;
using Microsoft.AspNetCore.Builder;

namespace IntegrationKSSS.WebService.Infrastructure.RouteHandlers
{
    public class RouteHandler : KsssRouteHandlerBase, IRouteHandler
    {
        public void Register(WebApplication webApplication)
        {
            webApplication.MapPost("ksss", KsssFunctions.WriteKsss).RequireAuthorization();
        }
    }
}
