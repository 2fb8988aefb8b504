/*
 * Turns an exception chain into readable text and writes it to the Windows event log as an error
 * entry. FormatException appends each exception's type, message and stack trace, plus gRPC trailer
 * details for an RpcException, then recurses into the inner exception. WriteLog(Exception) builds
 * that text and hands it to WriteLog(string), which registers the event source if it is absent and
 * then writes.
 */
using System.Text;
using System.Net;
using System.Diagnostics;
using System;
using Grpc.Core;

namespace ErrorLib.ErrorMsg
{
    public static class ErrorCollector
    {
        public static void FormatException(StringBuilder result, Exception exc) 
        {
            if (exc != null)
            {
                result.AppendLine("Exception type: " + exc.GetType().Name);
                result.AppendLine(exc.Message);

                // Missing trailer keys print as "(none)", and error_message is URL-decoded first;
                // any failure here is swallowed so the stack trace and inner exceptions are still
                // written.
                if (exc is RpcException)
                {
                    //attrs
                    try
                    {
                        var err_code = ((RpcException)exc).Trailers.GetValue("error_code");
                        var sp = ((RpcException) exc).Trailers.GetValue("stored_procedure");
                        var ln = ((RpcException) exc).Trailers.GetValue("line_number");
                        var err_msg = WebUtility.UrlDecode(((RpcException)exc).Trailers.GetValue("error_message"));
                        result.AppendLine(string.Format("[Error #{0}: SP='{1}', LN={2}]: {3}", err_code ?? "(none)", sp ?? "(none)", ln ?? "(none)", err_msg ?? "(none)"));

                    }
                    catch
                    {
                    }
                }

                result.AppendLine(exc.StackTrace);
                result.AppendLine();
                // Recursion stops at the first null inner exception, and the blank line above
                // separates each level of the chain.
                FormatException(result, exc.InnerException);
            }
        }

        public static void WriteLog(Exception exc) 
        {
            var s = new StringBuilder();
            FormatException(s, exc);
            WriteLog(s.ToString());
        }

        public static void WriteLog(string msg)
        {
            const string FLEXICRM_CLIENT_EVENTLOG_SOURCE = "PKI FlexiCRM Client";
            var machineName = Environment.MachineName;
            try
            {
                // All failures, such as lacking rights to create a source, are swallowed, so
                // logging never throws to the caller.
                if (!EventLog.SourceExists(FLEXICRM_CLIENT_EVENTLOG_SOURCE, machineName))
                {
                    EventLog.CreateEventSource(FLEXICRM_CLIENT_EVENTLOG_SOURCE, "PKI FlexiCRM");
                }
                EventLog.WriteEntry(FLEXICRM_CLIENT_EVENTLOG_SOURCE, msg, EventLogEntryType.Error);
            }
            catch
            {
            }
        }
    }
}
