/*
 * Holds the process-wide gRPC-Web connection whose Service every extension method calls;
 * ConfigureProxy must run first, as Service is null until then. The TLS callback records the
 * server certificate and whether it passed validation, and TestConnection sends a request so that
 * the handshake runs.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using ModelLayer;
using System.Net.Http;
using System.Reflection.Emit;
using Grpc.Net.Client;
using Type = System.Type;
using ProtoBuf.Grpc.Client;
using FlexiCRMService;

namespace ProxyService
{
  public static class DataSetPager
  {
    public static IFlexiCRMService Service
    {
      get;
      private set;
    }

    private static HttpClient httpClient;
    private static GrpcChannel channel;
    public static byte[] CertificateData
    {
      get;
      private set;
    }
    public static bool CertificateValid
    {
      get;
      private set;
    }

    private static Uri connectedUri;

    public static void ConfigureProxy(Uri address)
    {
      if (channel != null)
      {
        // The channel is kept only for the same address with a certificate already validated;
        // until a handshake succeeds each call rebuilds it. Disposing the channel also disposes
        // its HttpClient, since DisposeHttpClient is set.
        if (address.Equals(connectedUri) && CertificateValid)
          return;
        channel.Dispose();
      }
      else
      {
        // Runs once, before the first channel: protobuf-net infers field tags from member names
        // and builds objects through ObjectMaker, found by name, so renaming that method breaks
        // this.
        ProtoBuf.Meta.RuntimeTypeModel.Default.InferTagFromNameDefault = true;
        ProtoBuf.Meta.RuntimeTypeModel.Default.SetDefaultFactory(typeof(DataSetPager).GetMethod("ObjectMaker", BindingFlags.NonPublic | BindingFlags.Static));
      }

      CertificateData = null;
      CertificateValid = false;
      httpClient = new HttpClient(
        new Grpc.Net.Client.Web.GrpcWebHandler(Grpc.Net.Client.Web.GrpcWebMode.GrpcWeb, new HttpClientHandler
        {
          ServerCertificateCustomValidationCallback = ServerCertificateCustomValidationCallback
        }) { HttpVersion = new Version(1, 1) })
      {
        BaseAddress = address
      };

      channel = GrpcChannel.ForAddress(address, 
        new GrpcChannelOptions()
        {
          HttpClient = httpClient,
          DisposeHttpClient = true,
          MaxReceiveMessageSize = IFlexiCRMService.MaxMessageSize,
          MaxSendMessageSize = IFlexiCRMService.MaxMessageSize,
        });
      Service = channel.CreateGrpcService<IFlexiCRMService>();
      connectedUri = address;
    }
    public static async Task TestConnection()
    {
      if (httpClient == null) return;
      var request = new HttpRequestMessage(HttpMethod.Head, "")
      {
        Version = new Version(2, 0)
      };
      try
      {
        // The outcome is ignored; the request only makes the handshake run the certificate
        // callback.
        await httpClient.SendAsync(request).ConfigureAwait(false);
      }
      catch (Exception)
      {
      }
    }
    static bool ServerCertificateCustomValidationCallback(HttpRequestMessage httpRequestMessage, X509Certificate2 cert, X509Chain chain, System.Net.Security.SslPolicyErrors errors)
    {
      bool result = errors == System.Net.Security.SslPolicyErrors.None;
      // The certificate is stored even when rejected; the connection proceeds only when there are
      // no policy errors.
      CertificateData = cert.Export(X509ContentType.SerializedCert);
      CertificateValid = result;
      return result;
    }
    private static object ObjectMaker(Type type)
    {
      // Creates instances without running constructors, so field initializers do not run during
      // deserialization.
      return System.Runtime.Serialization.FormatterServices.GetSafeUninitializedObject(type);
    }
  }
}
