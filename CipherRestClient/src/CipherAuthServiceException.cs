/*
 * Turns a failed RestSharp response into an exception. The exception's message collects the
 * requested resource, the HTTP status, the body and any transport error, with JSON parts
 * pretty-printed. Clients call CheckResponse after each request, and it is the only way to create
 * one, since the constructor is private.
 */
using System.Text;
using Newtonsoft.Json.Linq;
using RestSharp;

namespace CipherRestClient;

public class CipherAuthServiceException : Exception
{
    private CipherAuthServiceException(RestResponseBase response)
        : base(FormatErrorMessage(response), response.ErrorException)
    {
        Response = response;
    }

    internal RestResponseBase Response { get; }

    private static string FormatErrorMessage(RestResponseBase response)
    {
        var errorMessage = new StringBuilder("Request: " + response.Request!.Resource);
        // A status of 0 means no HTTP response arrived (for example a connection failure), so the
        // status line is left out and only the error section explains the failure.
        if (response.StatusCode != 0)
        {
            errorMessage.AppendLine();
            errorMessage.AppendFormat("Status code: {0} ({1})", (int)response.StatusCode, response.StatusCode);
        }
        if (!string.IsNullOrEmpty(response.Content))
        {
            errorMessage.AppendLine();
            errorMessage.AppendLine("Response:");
            errorMessage.Append(TryFormatJsonString(response.Content!));
        }
        if (!string.IsNullOrEmpty(response.ErrorMessage))
        {
            errorMessage.AppendLine();
            errorMessage.AppendLine("Error:");
            errorMessage.Append(TryFormatJsonString(response.ErrorMessage!));
        }
        return errorMessage.ToString();
    }
    
    /// <summary>
    /// Any parse failure, such as a plain-text or HTML body, falls back to the unchanged string, so
    /// formatting never replaces the error being reported with a new one.
    /// </summary>
    private static string TryFormatJsonString(string jsonString)
    {
        try
        {
            var token = JToken.Parse(jsonString);
            return token.ToString(Newtonsoft.Json.Formatting.Indented);
        }
        catch
        {
            return jsonString;
        }
    }

    public static void CheckResponse(RestResponseBase response)
    {
        // IsSuccessful is false both for non-2xx statuses and for requests that did not complete,
        // so both cases throw.
        if (!response.IsSuccessful)
        {
            throw new CipherAuthServiceException(response);
        }
    }
}
