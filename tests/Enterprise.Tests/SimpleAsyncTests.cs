using AsyncOpLib;
using Xunit;

namespace Enterprise.Tests;

/// <summary>The wait window of AsyncOpLib, as the pickers and dialogs run their work behind it.</summary>
[Collection(CrmServerCollection.Name)]
public class SimpleAsyncTests
{
    /// <summary>
    /// Work that ends while a second wait window, opened meanwhile on the UI thread, is still up:
    /// both windows close and both calls return.
    /// </summary>
    [Fact]
    public void AWaitWindowClosesWhenItsWorkEndsUnderAnotherOne()
    {
        var returned = new List<string>();
        Assert.True(UiThread.Run(() =>
        {
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (_, _) =>
            {
                timer.Stop();
                SimpleAsync.Execute(async () => await Task.Delay(800).ConfigureAwait(false));
                returned.Add("inner");
            };
            timer.Start();
            SimpleAsync.Execute(async () => await Task.Delay(400).ConfigureAwait(false));
            returned.Add("outer");
        }, TimeSpan.FromSeconds(20)));
        Assert.Equal(new[] { "inner", "outer" }, returned);
    }
}
