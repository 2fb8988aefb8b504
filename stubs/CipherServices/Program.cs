// Stand-in for the crypto vendor's REST services that CipherRestClient calls: the auth service
// (users, tokens, configuration) under /auth, the crypto service (tickets, CMS signing and
// verification, certificate info) under /crypto and the virtual-token management service under /vtms.
// Everything is kept in memory; the address comes from "Urls" in appsettings.json or --urls.
using CipherServices;

var builder = WebApplication.CreateBuilder(new WebApplicationOptions
{
    Args = args,
    // appsettings.json is found beside the dll wherever the process is started from.
    ContentRootPath = AppContext.BaseDirectory,
});
builder.Services.AddSingleton<AuthStore>();
builder.Services.AddSingleton<CryptoTickets>();
builder.Services.AddSingleton<TransportKey>();
builder.Services.AddSingleton<VirtualTokenStore>();

var app = builder.Build();

AuthService.Map(app.MapGroup("/auth").AddEndpointFilter(RequireBearer(optional: false)));
CryptoService.Map(app.MapGroup("/crypto").AddEndpointFilter(RequireBearer(optional: true)));
VtmsService.Map(app.MapGroup("/vtms").AddEndpointFilter(RequireBearer(optional: false)));

app.Run();

// The auth and VTMS clients always send a bearer token; the crypto client may send none, but a token
// that is sent must be valid.
static Func<EndpointFilterInvocationContext, EndpointFilterDelegate, ValueTask<object?>> RequireBearer(bool optional) =>
    async (ctx, next) =>
    {
        var header = ctx.HttpContext.Request.Headers.Authorization.ToString();
        if (optional && string.IsNullOrEmpty(header))
            return await next(ctx);
        var auth = ctx.HttpContext.RequestServices.GetRequiredService<AuthStore>();
        if (auth.Caller(header) == null)
            return Results.Json(new { message = "Missing, unknown, expired or revoked bearer token" }, statusCode: 401);
        return await next(ctx);
    };
