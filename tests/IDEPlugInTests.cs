/*
 * Drives the IDE-side plug-in as the authoring IDE would: it turns a comma-separated state into a
 * description, edits that state through a modal dialog that a timer answers, copies files at build
 * time and shows an about box.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Borland.Vcl;
using IDEPlugClass;
using uIDE;
using Xunit;

public class IDEPlugInTests
{
    [Theory]
    [InlineData("TRUE,Res", ": Do something (get result into variable Res)")]
    [InlineData("FALSE,", ": Do something else")]
    [InlineData("", ": Do something else")]
    public void DesignTimeTextDescribesTheState(string State, string expected)
    {
        string Text = null;
        // The count returned is the length of the text.
        Assert.Equal(expected.Length, new TIDEClass().DesignTimeText(State, ref Text));
        Assert.Equal(expected, Text);
    }

    [Fact]
    public void DesignTimeTextNeedsTwoItems()
    {
        string Text = null;
        // "TRUE" parses to one item, so reading index 1 fails the string list's bounds check.
        var error = Assert.Throws<EStringListError>(() => new TIDEClass().DesignTimeText("TRUE", ref Text));
        Assert.Equal("List index out of bounds (1)", error.Message);
    }

    /// <summary>
    /// Once the next window is shown, hands it to the action, which closes it.
    /// </summary>
    static void WhenShown(Action<Form> action)
    {
        // A Windows Forms timer ticks only while a message loop runs, so the action runs inside
        // the ShowModal that the test then calls; 300 ms lets the dialog appear first.
        var timer = new Timer { Interval = 300 };
        timer.Tick += (sender, e) =>
        {
            // Disposing first makes the action run once, even if the form is still open at the
            // next tick.
            timer.Dispose();
            action(Application.OpenForms.Cast<Form>().Last());
        };
        timer.Start();
    }

    [Fact]
    public void DesignTimeEditKeepsTheStateChosenForTheNextCall()
    {
        var plugIn = new TIDEClass();
        string NewState = null;
        bool option1 = false;
        string variable = null;
        WhenShown(form =>
        {
            var dialog = (TIDEPlugIn)form;
            option1 = dialog.Option1.Checked;
            variable = dialog.Variable.Text;
            dialog.Option2.Checked = true;
            dialog.Variable.Text = "My Var";
            dialog.BitBtn1.PerformClick();
        });
        // The first call returns 14, the length of FALSE,"My Var", but leaves NewState null; only
        // the second call, with false, hands the state back.
        Assert.Equal(14, plugIn.DesignTimeEdit(0, "TRUE,Res", ref NewState, true));
        Assert.True(option1);
        Assert.Equal("Res", variable);
        Assert.Null(NewState);
        plugIn.DesignTimeEdit(0, "TRUE,Res", ref NewState, false);
        // The space in My Var makes CommaText wrap it in quotes.
        Assert.Equal("FALSE,\"My Var\"", NewState);

        WhenShown(form =>
        {
            var dialog = (TIDEPlugIn)form;
            option1 = dialog.Option1.Checked;
            variable = dialog.Variable.Text;
            dialog.BitBtn2.PerformClick();
        });
        // Cancel gives -1, and an empty state shows option 1 unchecked and an empty variable.
        Assert.Equal(-1, plugIn.DesignTimeEdit(0, "", ref NewState, true));
        Assert.False(option1);
        Assert.Equal("", variable);
        NewState = null;
        plugIn.DesignTimeEdit(0, "", ref NewState, false);
        // NewState was reset, so the call itself returns the state from the earlier OK; the
        // cancelled edit left it unchanged.
        Assert.Equal("FALSE,\"My Var\"", NewState);
    }

    /// <summary>
    /// With Build false nothing is copied but Fetch is still set; a FALSE state adds example.txt to
    /// mEXEPlug.dll and sets Fetch.
    /// </summary>
    [Theory]
    [InlineData("FALSE,Res", true, true, "example.txt mEXEPlug.dll")]
    [InlineData("TRUE,Res", true, false, "mEXEPlug.dll")]
    [InlineData("FALSE,Res", false, true, "")]
    public void CompileTimeBuildCopiesTheChosenFiles(string State, bool Build, bool expectedFetch, string expectedFiles)
    {
        var BuildPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) + "/";
        Directory.CreateDirectory(BuildPath);
        var plugIn = new TIDEClass { ModuleFolder = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/') + "/" };
        // Fetch starts opposite to the expected value, so the assertion proves that the call set
        // it.
        var Fetch = !expectedFetch;
        Assert.True(plugIn.CompileTimeBuild(0, State, BuildPath, Build, ref Fetch));
        Assert.Equal(expectedFetch, Fetch);
        // Names are sorted ordinally so the expected list doesn't depend on the file system's
        // order.
        Assert.Equal(expectedFiles, string.Join(" ", Directory.GetFiles(BuildPath).Select(Path.GetFileName).OrderBy(name => name, StringComparer.Ordinal)));
        Directory.Delete(BuildPath, true);
    }

    [Fact]
    public void AboutPlugInShowsItsBox()
    {
        string caption = null;
        WhenShown(box =>
        {
            caption = box.Text;
            box.Close();
        });
        // AboutPlugIn blocks until the box is closed, so by then the caption has been read.
        new TIDEClass().AboutPlugIn(0);
        Assert.Equal("About Plug-In", caption);
    }
}
