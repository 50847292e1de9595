/*
 * ASP.NET Core authentication handler for HTTP Basic. It reads the Authorization header and
 * Base64-decodes the login:password pair. The pair is checked through IAuthService, and on success
 * the handler builds a principal whose Name claim is the login. A missing or unparsable header
 * gives NoResult, which lets other schemes decide. Bad Base64 or rejected credentials give Fail.
 */
using System.Net.Http.Headers;
using System.Security.Claims;
using System.Text;
using System.Text.Encodings.Web;
using IntegrationKSSS.WebService.Infrastructure.Services;
using Microsoft.AspNetCore.Authentication;
using Microsoft.Extensions.Options;

namespace IntegrationKSSS.WebService.Infrastructure.Handlers;

public class BasicAuthenticationHandler : AuthenticationHandler<AuthenticationSchemeOptions>
{
    private readonly IAuthService _authService;

    public BasicAuthenticationHandler(
        IOptionsMonitor<AuthenticationSchemeOptions> options,
        ILoggerFactory logger,
        UrlEncoder encoder,
        ISystemClock clock,
        IAuthService authService)
        : base(options, logger, encoder, clock)
    {
        _authService = authService;
    }

    protected override async Task<AuthenticateResult> HandleAuthenticateAsync()
    {
        if (!AuthenticationHeaderValue.TryParse(Request.Headers["Authorization"], out var authHeader) || authHeader.Parameter == null)
            return AuthenticateResult.NoResult();

        string[] credentials;
        try
        {
            // A split limit of 2 keeps colons inside the password: "bob:a:b" gives ["bob", "a:b"].
            credentials = Encoding.UTF8.GetString(Convert.FromBase64String(authHeader.Parameter)).Split(':', 2);
        }
        catch (FormatException)
        {
            return AuthenticateResult.Fail("Invalid Authorization Header");
        }

        // A decoded value with no colon gives one element and fails before any database call.
        if (credentials.Length != 2 || !await _authService.Auth(credentials[0], credentials[1]))
            return AuthenticateResult.Fail("Invalid login or password");

        return AuthenticateResult.Success(new AuthenticationTicket(new ClaimsPrincipal(new ClaimsIdentity(new List<Claim> { new Claim(ClaimTypes.Name, credentials[0]) }, "Basic")), "Basic"));
    }
}
