/*
 * Wraps a REST service for user and token management. Each public method builds one RestSharp
 * request on a path relative to the base URL and sends it through one shared RestClient that
 * carries a bearer Authorization header. It then passes the response to
 * CipherAuthServiceException.CheckResponse, which throws on any unsuccessful response. Request
 * bodies and typed responses go through Newtonsoft.Json with camelCase names and UTC ISO dates.
 * Methods need no particular call order, and disposing the instance disposes the shared
 * RestClient.
 */
using CipherRestClient.DataTypes;
using CipherRestClient.Requests;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using RestSharp;
using RestSharp.Serializers;
using RestSharp.Serializers.NewtonsoftJson;

namespace CipherRestClient;

public class CipherAuthServiceClient : IDisposable
{
    /// <summary>
    /// Created once in the constructor, so every request inherits the base URL, the serializer
    /// settings and the Authorization header.
    /// </summary>
    private readonly RestClient restClient;

    public CipherAuthServiceClient(string baseUrl, string authToken)
    {
        restClient = new RestClient(baseUrl, configureSerialization: ConfigureSerialization);
        // Added as a default header, so it is sent on every request made through this client
        // without being set per call.
        restClient.AddDefaultHeader("Authorization", "Bearer " + authToken);
    }

    /// <summary>
    /// Property names are written in camelCase (UserName is sent as userName), dates are ISO
    /// formatted and normalised to UTC, and JSON is written without indentation.
    /// </summary>
    private static void ConfigureSerialization(SerializerConfig config)
    {
        config.UseNewtonsoftJson(new JsonSerializerSettings
        {
            ContractResolver = new DefaultContractResolver { NamingStrategy = new CamelCaseNamingStrategy() },
            DateFormatHandling = DateFormatHandling.IsoDateFormat,
            DateTimeZoneHandling = DateTimeZoneHandling.Utc,
            Formatting = Formatting.None
        });
    }

    public async Task<UserData> CreateUser(CreateUserRequest request, CancellationToken ct = default)
    {
        var req = new RestRequest("user", Method.Post);
        req.AddJsonBody(request);
        var response = await restClient.ExecuteAsync<UserData>(req, ct).ConfigureAwait(false);
        CipherAuthServiceException.CheckResponse(response);
        // CheckResponse has already thrown on failure; Data can still be null if a successful body
        // does not deserialize to UserData, since the ! only silences the compiler.
        return response.Data!;
    }
    
    public async Task<UserData> UpdateUser(string userName, UpdateUserRequest request, CancellationToken ct = default)
    {
        // PUT to the same user/{userName} path that GetUserData reads with GET and RevokeUser
        // removes with DELETE.
        var req = new RestRequest($"user/{userName}", Method.Put);
        req.AddJsonBody(request);
        var response = await restClient.ExecuteAsync<UserData>(req, ct).ConfigureAwait(false);
        CipherAuthServiceException.CheckResponse(response);
        return response.Data!;
    }

    public async Task<bool> CheckUserExists(string userName, CancellationToken ct = default)
    {
        // The user/{userName}/status path is shared: GET here reads existence, DELETE blocks the
        // user and POST unblocks them.
        var req = new RestRequest($"user/{userName}/status", Method.Get);
        var response = await restClient.ExecuteAsync<UserExistenceCheckResponse>(req, ct).ConfigureAwait(false);
        CipherAuthServiceException.CheckResponse(response);
        // The answer comes only from UserExist in a successful body; a non-success status throws
        // rather than returning false.
        return response.Data!.UserExist;
    }

    public async Task<UserData> GetUserData(string userName, CancellationToken ct = default)
    {
        var req = new RestRequest($"user/{userName}", Method.Get);
        var response = await restClient.ExecuteAsync<UserData>(req, ct).ConfigureAwait(false);
        CipherAuthServiceException.CheckResponse(response);
        return response.Data!;
    }

    public async Task<TokenData> IssueToken(IssueTokenRequest request, CancellationToken ct = default)
    {
        var req = new RestRequest($"token/issuer", Method.Post);
        req.AddJsonBody(request);
        var response = await restClient.ExecuteAsync<TokenData>(req, ct).ConfigureAwait(false);
        CipherAuthServiceException.CheckResponse(response);
        return response.Data!;
    }

    public async Task RevokeToken(string tokenId, CancellationToken ct = default)
    {
        var req = new RestRequest($"token/{tokenId}", Method.Delete);
        var response = await restClient.ExecuteAsync(req, ct).ConfigureAwait(false);
        CipherAuthServiceException.CheckResponse(response);
    }

    public async Task ResetUserPassword(string userName, string newPassword, CancellationToken ct = default)
    {
        var req = new RestRequest($"user/{userName}/password", Method.Post);
        // The anonymous object is serialized under the camelCase settings as a JSON object with a
        // single newPassword property.
        req.AddJsonBody(new { newPassword });
        var response = await restClient.ExecuteAsync(req, ct).ConfigureAwait(false);
        CipherAuthServiceException.CheckResponse(response);
    }

    public async Task BlockUser(string userName, CancellationToken ct = default)
    {
        var req = new RestRequest($"user/{userName}/status", Method.Delete);
        var response = await restClient.ExecuteAsync(req, ct).ConfigureAwait(false);
        CipherAuthServiceException.CheckResponse(response);
    }
    
    public async Task UnblockUser(string userName, CancellationToken ct = default)
    {
        var req = new RestRequest($"user/{userName}/status", Method.Post);
        var response = await restClient.ExecuteAsync(req, ct).ConfigureAwait(false);
        CipherAuthServiceException.CheckResponse(response);
    }
    
    public async Task RevokeUser(string userName, CancellationToken ct = default)
    {
        var req = new RestRequest($"user/{userName}", Method.Delete);
        var response = await restClient.ExecuteAsync(req, ct).ConfigureAwait(false);
        CipherAuthServiceException.CheckResponse(response);
    }

    public async Task<string?> GetConfiguration(CancellationToken ct = default)
    {
        var req = new RestRequest("configuration", Method.Get);
        var response = await restClient.ExecuteAsync(req, ct).ConfigureAwait(false);
        CipherAuthServiceException.CheckResponse(response);
        // Returns the raw body as text without deserializing, so callers parse it themselves; it
        // can be null or empty when the service sends no content.
        return response.Content;
    }

    public void Dispose()
    {
        restClient.Dispose();
    }
}
