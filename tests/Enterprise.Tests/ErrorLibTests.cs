/*
 * Tests how WSErrorDecoder reads an error code and a URL-encoded message from gRPC trailers, and
 * how ExceptionForm handles such errors. Rpc builds the RpcException that both test classes use.
 * ShowAndClose runs ExceptionForm.Show on the test thread while a WinForms timer captures the
 * dialog and closes it.
 */
using System.Net;
using ErrorLib.ErrorMsg;
using Grpc.Core;
using ProxyService;
using Xunit;

namespace Enterprise.Tests;

public class WSErrorDecoderTests
{
    /// <summary>
    /// The message is URL-encoded into the error_message trailer, so the decoder test shows it
    /// coming back decoded, Cyrillic and colon included.
    /// </summary>
    internal static RpcException Rpc(string code, string message) =>
        new(new Status(StatusCode.Unknown, "rpc failed"),
            new Metadata { { "error_code", code }, { "error_message", WebUtility.UrlEncode(message) } });

    [Fact]
    public void ReadsCodeAndDecodedMessageFromTrailers()
    {
        var e = Rpc("501003", "Сесія завершена: увійдіть знову");
        Assert.Equal(WSErrorCode.SESSION_EXPIRED, WSErrorDecoder.ExtractCode(e));
        Assert.Equal("501003", WSErrorDecoder.ExtractCodeString(e));
        Assert.Equal("Сесія завершена: увійдіть знову", WSErrorDecoder.ExtractErrorMessage(e));
    }

    [Fact]
    public void WithoutTrailersTheCodeIsUnknown()
    {
        var e = new RpcException(new Status(StatusCode.Unavailable, "no server"));
        Assert.Equal(WSErrorCode.UnknownCode, WSErrorDecoder.ExtractCode(e));
        // A trailer whose code does not parse as a number also gives UnknownCode.
        Assert.Equal(WSErrorCode.UnknownCode, WSErrorDecoder.ExtractCode(Rpc("not a number", "x")));
        // A missing trailer reads as null (Metadata.GetValue), which no path turns into a fallback.
        Assert.Null(WSErrorDecoder.ExtractCodeString(e));
        Assert.Null(WSErrorDecoder.ExtractErrorMessage(e));
    }
}

public class ExceptionFormTests
{
    /// <summary>
    /// Runs show on this thread; a timer in its modal loop reads the open dialog and closes it.
    /// Returns the dialog's caption, message and details, or null when no dialog opened.
    /// </summary>
    static (string Title, string Message, string Details, bool MoreVisible)? ShowAndClose(Action show)
    {
        (string, string, string, bool)? seen = null;
        // A WinForms timer ticks only while a message loop runs, and the modal dialog's loop
        // provides one; if no dialog opens, show returns before any tick and seen stays null.
        using var timer = new System.Windows.Forms.Timer { Interval = 300 };
        timer.Tick += (_, _) =>
        {
            var form = Application.OpenForms.OfType<ExceptionForm>().FirstOrDefault();
            if (form == null) return;
            timer.Stop();
            Control Find(string name) => form.Controls.Find(name, true).Single();
            // Captures the caption, message, details and the More button's visibility, then
            // presses Close, which ends the modal loop so show returns.
            seen = (form.Text, Find("labelErrorMsg").Text, Find("textBoxDetails").Text, Find("cmdMore").Visible);
            ((Button)Find("cmdClose")).PerformClick();
        };
        timer.Start();
        show();
        return seen;
    }

    [Fact]
    public void SessionExpiredIsPassedBackToTheCallerWithoutADialog()
    {
        var expired = WSErrorDecoderTests.Rpc("501003", "session expired");
        RpcException? thrown = null;
        var shown = ShowAndClose(() => thrown = Assert.Throws<RpcException>(
            () => ExceptionForm.Show(new InvalidOperationException("save failed", expired))));
        // The very inner RpcException object must be rethrown to the caller, and no dialog may
        // have opened.
        Assert.Same(expired, thrown);
        Assert.Null(shown);
    }

    [Fact]
    public void OrdinaryRpcErrorIsShownWithItsTrailersInTheDetails()
    {
        var denied = WSErrorDecoderTests.Rpc("501007", "Немає прав");
        var shown = ShowAndClose(() => ExceptionForm.Show(denied));
        Assert.NotNull(shown);
        Assert.Equal("Ошибка", shown!.Value.Title);
        Assert.Equal(denied.Message, shown.Value.Message);
        Assert.True(shown.Value.MoreVisible);
        // The details text must hold the trailers' code and decoded message in the decoder's
        // bracketed format.
        Assert.Contains("[Error #501007: SP='(none)', LN=(none)]: Немає прав", shown.Value.Details);
    }
}
