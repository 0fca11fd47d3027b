using System.Diagnostics;
using Xunit;

// Each test runs the example as a user does, in a process of its own, on typed commands.
public class ExampleTests
{
    static string Run(string input)
    {
        var example = Process.Start(new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "example.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        })!;
        example.StandardInput.Write(input);
        // Closing input ends the command stream so the example can exit; otherwise every run would
        // last until the timeout.
        example.StandardInput.Close();
        // An example that hangs is stopped, and what it printed is kept.
        if (!example.WaitForExit(20000)) example.Kill();
        return example.StandardOutput.ReadToEnd();
    }

    // Runs the example while a board, started by the given command, serves the port; the board is stopped after.
    static string RunWithBoard(string board, string arguments, string input)
    {
        var process = Process.Start(board, arguments);
        try
        {
            // Waits up to five seconds for the board's port to appear; if it never does, the
            // example runs anyway.
            SpinWait.SpinUntil(() => File.Exists("/dev/cu.usbserial-AI0443U0"), 5000);
            return Run(input);
        }
        finally
        {
            // Kills the whole tree so processes started by bash or socat stop too.
            process.Kill(true);
        }
    }

    static string[] Shown(string output, string panel) => output.Split('\n').Where(l => l.StartsWith(panel + ":")).ToArray();

    /// <summary>
    /// Builds sixteen groups with only the given step replaced; -1 leaves all white, e.g.
    /// Steps("WWWRW", 2) puts "WWWRW" third.
    /// </summary>
    static string Steps(string group, int step) =>
        " " + string.Join(" ", Enumerable.Range(0, 16).Select(i => i == step ? group : "WWWWW"));

    [Fact]
    public void EachPanelHasSixteenGroups()
    {
        var output = Run("show\n");
        Assert.Equal(["dir:" + Steps("WWWWW", -1)], Shown(output, "dir"));
        Assert.Equal(["nondir:" + Steps("WWWWW", -1)], Shown(output, "nondir"));
    }

    [Fact]
    public void SingleChannelTurnsOnlyTheClickedChannelRedAndClearTurnsTheStepWhite()
    {
        var output = Run("click dir 2 3\nshow\nclick dir 2 0\nshow\n");
        Assert.Equal(["dir:" + Steps("WWWRW", 2), "dir:" + Steps("WWWWW", -1)], Shown(output, "dir"));
    }

    [Fact]
    public void CumulativeTurnsChannelsOneToTheClickedRed()
    {
        var output = Run("click nondir 4 3\nshow\n");
        Assert.Equal(["nondir:" + Steps("WRRRW", 4)], Shown(output, "nondir"));
    }

    [Fact]
    public void ToggleHidesAndShowsThePanel()
    {
        var output = Run("toggle dir off\nshow\ntoggle dir on\nshow\n");
        Assert.Equal(["dir: hidden", "dir:" + Steps("WWWWW", -1)], Shown(output, "dir"));
    }

    [Fact]
    public void SendWithoutTheBoardPrintsTheErrorAndGoesOn()
    {
        var output = Run("send dir\nshow\n");
        Assert.Contains("IOException", output);
        Assert.Single(Shown(output, "dir"));
    }

    [Theory]
    [InlineData("dir", "0010")]
    [InlineData("nondir", "1110")]
    public void SendWritesTheModesPatternToTheBoard(string mode, string step)
    {
        var output = RunWithBoard("bash", Path.Combine(AppContext.BaseDirectory, "../../../../stubs/arduino.sh"),
            $"click {mode} 2 3\nsend {mode}\nwait 1\n");
        Assert.Contains("Recv: Start Sending...", output);
        // Four characters per step: step 2 occupies characters 8–11, and 8 + 4 + 52 = 64 covers
        // sixteen steps.
        Assert.Contains("Recv: " + new string('0', 8) + step + new string('0', 52), output);
    }

    [Fact]
    public void SendToABoardThatAnswersWithoutANewlineTimesOutAndGoesOn()
    {
        // socat creates the port path as a pseudo-terminal whose other end is cat.
        var output = RunWithBoard("socat", "PTY,link=/dev/cu.usbserial-AI0443U0,rawer,wait-slave EXEC:cat", "send dir\nwait 1\nshow\n");
        Assert.Contains("TimeoutException", output);
        Assert.Single(Shown(output, "dir"));
    }
}
