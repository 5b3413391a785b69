/*
 * Checks that TClass1.RunTimeExecute calls back to the host through a jump page from
 * Program.LowJump, and what it sets when given no callback address.
 */
using System;
using System.Collections.Generic;
using EXEPlugClass;
using PlugHost;
using uSharedNET;
using Xunit;

public class RunTimeTests
{
    [Fact]
    public void RunTimeExecuteReportsProgressThroughTheHostsCallback()
    {
        var reports = new List<string>();
        TPlugProgressIndicator Progress = (Position, Status) => reports.Add($"{Position} {Status}");
        var Return = 0;
        string NewVariables = null;
        Assert.Equal(0, new TClass1().RunTimeExecute(0, "x=1", "", Program.LowJump(Progress), ref Return, ref NewVariables));
        // The jump page holds only the delegate's native pointer, so the delegate must stay alive
        // through the call.
        GC.KeepAlive(Progress);
        Assert.Equal(new[] { "0 Initialize", "50 Half", "100 Finalize" }, reports);
        Assert.Equal(13, Return);
        Assert.Equal("BLA BLA + x=1", NewVariables);
    }

    [Fact]
    public void RunTimeExecuteWithoutCallbackThrowsAfterSettingItsResults()
    {
        var Return = 0;
        string NewVariables = null;
        // An address of 0 throws, yet Return and NewVariables are already set by then.
        Assert.Throws<ArgumentNullException>(() => new TClass1().RunTimeExecute(0, null, "", 0, ref Return, ref NewVariables));
        Assert.Equal(13, Return);
        Assert.Equal("BLA BLA + ", NewVariables);
    }
}
