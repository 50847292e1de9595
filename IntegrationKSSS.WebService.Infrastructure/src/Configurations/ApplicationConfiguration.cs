/*
 * Sets up the web service in two steps. RegisterBuilder adds the auth service, options bound from
 * the "WebAppIntegrationKSSS" section, the KSSS repository and a "Basic" authentication scheme to
 * the container. RegisterApplication maps the routes once the application has been built.
 */
using IntegrationKSSS.WebService.Infrastructure.Data;
using IntegrationKSSS.WebService.Infrastructure.Handlers;
using IntegrationKSSS.WebService.Infrastructure.Repositories;
using IntegrationKSSS.WebService.Infrastructure.RouteHandlers;
using IntegrationKSSS.WebService.Infrastructure.Services;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Builder;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using NLog;

namespace IntegrationKSSS.WebService.Infrastructure.Configurations
{
    public static class ApplicationConfiguration
    {
        public static ILogger GetLogger()
            => LogManager.GetCurrentClassLogger();


        public static void RegisterBuilder
            (WebApplicationBuilder webApplicationBuilder)
        {
            webApplicationBuilder.Services
                .AddSingleton<IAuthService, AuthService>()
                .AddOptions<WebApplicationOptions>().BindConfiguration("WebAppIntegrationKSSS");

            // Singletons fit here because the repository and the auth service each create their
            // own database context per call and keep no per-request fields.
            webApplicationBuilder.Services
                .AddSingleton<IKsssRepository, KsssRepository>();

            // The same name "Basic" is passed to AddAuthentication and AddScheme, which makes
            // BasicAuthenticationHandler the default handler that RequireAuthorization on routes
            // relies on.
            webApplicationBuilder.Services
                .AddAuthorization()
                .AddAuthentication("Basic")
                .AddScheme<AuthenticationSchemeOptions, BasicAuthenticationHandler>("Basic", null);
        }


        public static void RegisterApplication
            (WebApplication webApplication) // веб сервис
        {
            webApplication.MapRouteHandler();
        }
    }
}
