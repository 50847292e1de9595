/*
 * Builds the web host, lets ApplicationConfiguration register the builder before Build and the
 * built application after it, then runs it.
 */
using Microsoft.AspNetCore.Builder;
using IntegrationKSSS.WebService.Infrastructure.Configurations;

var builder = WebApplication.CreateBuilder(args);
ApplicationConfiguration.RegisterBuilder(builder);
var app = builder.Build();
ApplicationConfiguration.RegisterApplication(app);
app.Run();
