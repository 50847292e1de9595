/*
 * Sets up the web host in two steps that must run in order. RegisterBuilder adds configuration,
 * NLog logging and service registrations to the builder. RegisterApplication then adds middleware
 * that depends on the environment, maps the KSSS endpoint and starts the server. Run blocks until
 * the host shuts down.
 */
using IntegrationKSSS.WebService.Infrastructure.Repositories;
using IntegrationKSSS.WebService.Infrastructure.RequestHandlers;
using IntegrationKSSS.WebService.Infrastructure.Services;
using NLog;
using NLog.Web;

namespace IntegrationKSSS.WebService.Infrastructure.Configurations;

public static class ApplicationConfiguration
{
    public static NLog.ILogger GetLogger()
    {
        return LogManager.GetCurrentClassLogger();
    }
    
    public static void RegisterBuilder(WebApplicationBuilder webApplicationBuilder)
    {
        webApplicationBuilder.Configuration.SetBasePath(Directory.GetCurrentDirectory());
        webApplicationBuilder.Configuration.AddJsonFile("appsettings.json", optional: false);
        // Both appsettings.json and nlog.config are marked required, not optional.
        LogManager.Setup().LoadConfigurationFromFile("nlog.config", optional: false);
        
        // The default providers are removed so that NLog, installed below with
        // ReplaceLoggerFactory, is the only log sink. The Trace minimum passes every level on,
        // leaving NLog's own rules to filter.
        webApplicationBuilder.Logging.ClearProviders();
        webApplicationBuilder.Logging.SetMinimumLevel(Microsoft.Extensions.Logging.LogLevel.Trace);
        webApplicationBuilder.Host.UseNLog(new NLogAspNetCoreOptions()
        {
            ReplaceLoggerFactory = true
        });
        
        webApplicationBuilder.Services.AddControllers();
        webApplicationBuilder.Services.AddTransient<IAuthService, AuthService>();
        webApplicationBuilder.Services.AddTransient<IKsssRepository, KsssRepository>();
    }

    public static void RegisterApplication(WebApplication webApplication)
    {
        // Configure the HTTP request pipeline.
        if (webApplication.Environment.IsDevelopment())
        {
            webApplication.UseSwagger();
            webApplication.UseSwaggerUI();
        }
        else
        {
            webApplication.UseHsts();
        }

        KsssFunctions.Register(webApplication);
        webApplication.Run();
    }
}
