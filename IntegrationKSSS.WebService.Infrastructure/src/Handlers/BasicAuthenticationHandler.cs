/*
 * Authenticates requests with HTTP Basic. It reads the Authorization header, Base64-decodes
 * "login:password", asks IAuthService to check the pair, and on success builds a principal whose
 * Name claim is the login. A missing or non-Basic header yields NoResult, which leaves rejection
 * to authorization. Bad encoding, a missing colon or wrong credentials yield Fail.
 */
using IntegrationKSSS.WebService.Infrastructure.Services;
using Microsoft.AspNetCore.Authentication;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using System.Net.Http.Headers;
using System.Security.Claims;
using System.Text;
using System.Text.Encodings.Web;

namespace IntegrationKSSS.WebService.Infrastructure.Handlers
{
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
            // TryParse fails when the header is absent. The scheme comparison ignores case, so
            // "basic" is accepted too.
            if (!AuthenticationHeaderValue.TryParse(Request.Headers["Authorization"], out var authHeader)
                || !string.Equals(authHeader.Scheme, "Basic", StringComparison.OrdinalIgnoreCase)
                || string.IsNullOrEmpty(authHeader.Parameter))
            {
                return AuthenticateResult.NoResult();
            }

            string credentials;
            try
            {
                credentials = Encoding.UTF8.GetString(Convert.FromBase64String(authHeader.Parameter));
            }
            catch (FormatException)
            {
                return AuthenticateResult.Fail("Invalid Authorization Header");
            }

            // Splits at the first colon only, so a password may contain colons: "ann:a:b" gives
            // login "ann" and password "a:b". An empty login or password still goes on to the
            // check.
            var separatorIndex = credentials.IndexOf(':');
            if (separatorIndex < 0)
            {
                return AuthenticateResult.Fail("Invalid Authorization Header");
            }

            var login = credentials.Substring(0, separatorIndex);
            var password = credentials.Substring(separatorIndex + 1);

            if (!await _authService.Auth(login, password))
            {
                return AuthenticateResult.Fail("Invalid login or password");
            }

            // The ticket carries the scheme name, so later code can see which handler
            // authenticated the user.
            var claims = new[] { new Claim(ClaimTypes.Name, login) };
            var identity = new ClaimsIdentity(claims, Scheme.Name);
            var principal = new ClaimsPrincipal(identity);
            var ticket = new AuthenticationTicket(principal, Scheme.Name);

            return AuthenticateResult.Success(ticket);
        }
    }
}
