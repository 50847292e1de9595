/*
 * Contract for objects that map their endpoints onto the web application.
 */
using Microsoft.AspNetCore.Builder;

namespace IntegrationKSSS.WebService.Infrastructure.RouteHandlers
{
    public interface IRouteHandler
    {
        void Register(WebApplication webApplication);
    }
}
