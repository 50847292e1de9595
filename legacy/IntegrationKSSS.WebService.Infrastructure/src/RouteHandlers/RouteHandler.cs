/*
 * IRouteHandler implementation that maps the KSSS endpoint by calling KsssFunctions.Register and
 * adds no routes of its own.
 */
using IntegrationKSSS.WebService.Infrastructure.RequestHandlers;

namespace IntegrationKSSS.WebService.Infrastructure.RouteHandlers;

public class RouteHandler : KsssRouteHandlerBase, IRouteHandler
{
    public void Register(WebApplication webApplication)
    {
        KsssFunctions.Register(webApplication);
    }
}
