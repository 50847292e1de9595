/*
 * Lets a WebApplication map its routes by handing itself to the Register method of a newly created
 * RouteHandler.
 */
using Microsoft.AspNetCore.Builder;

namespace IntegrationKSSS.WebService.Infrastructure.RouteHandlers
{
    public static class RouteHandlerExtension
    {
        public static void MapRouteHandler(this WebApplication webApplication)
        {
            IRouteHandler routeHandler = new RouteHandler();
            routeHandler.Register(webApplication);
        }
    }
}
