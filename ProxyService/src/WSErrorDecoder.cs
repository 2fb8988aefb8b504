/*
 * Reads the error_code and error_message trailers a gRPC server attaches to an RpcException,
 * falling back when a trailer can't be read.
 */
using Grpc.Core;
using System;
using System.Net;

namespace ProxyService
{
  public static class WSErrorDecoder
  {
    static string ExtractCodeStringInternal(RpcException exception)
    {
      return exception.Trailers.GetValue("error_code");
    }

    public static WSErrorCode ExtractCode(RpcException exception)
    {
      try
      {
        // Any parse failure, such as a missing or non-numeric trailer, gives UnknownCode; a number
        // is cast without checking that the enum defines it.
        return (WSErrorCode)Int32.Parse(ExtractCodeStringInternal(exception));
      }
      catch (Exception)
      {
      }
      return WSErrorCode.UnknownCode;
    }

    public static string ExtractErrorMessage(RpcException exception)
    {
      try
      {
        // The message is URL-decoded; exception.Message is used only when reading or decoding
        // throws.
        return WebUtility.UrlDecode(exception.Trailers.GetValue("error_message"));
      }
      catch (Exception)
      {
      }
      return exception.Message;
    }

    public static string ExtractCodeString(RpcException exception)
    {
      try
      {
        return ExtractCodeStringInternal(exception);
      }
      catch
      {
      }
      return string.Empty;
    }
  }
}
