/*
 * Empty abstract base for route handler classes, adding no members or state.
 */
using Microsoft.AspNetCore.Authentication;

namespace IntegrationKSSS.WebService.Infrastructure.RouteHandlers;

public abstract class KsssRouteHandlerBase
{
}
