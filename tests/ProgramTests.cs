/*
 * Runs the EventMonitorCtrl entry point in-process against a temporary folder of stub service
 * files, then checks its exit code and the status text each file holds.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

public class ProgramTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so each test gets its own empty services folder.
    /// </summary>
    private readonly string dir = Directory.CreateTempSubdirectory().FullName;

    private int Run(params string[] args)
    {
        Environment.SetEnvironmentVariable("SERVICES_DIR", dir);
        return (int)Assembly.Load("EventMonitorCtrl").EntryPoint.Invoke(null, new object[] { args });
    }

    private string Install(string service, string status)
    {
        string file = Path.Combine(dir, service);
        File.WriteAllText(file, status);
        return file;
    }

    [Theory]
    [InlineData("/startbpaagent", "AMAgent2022", "Stopped", "Running")]
    [InlineData("/STOPBPAAGENT", "AMAgent2022", "Running", "Stopped")]
    [InlineData("/startam", "Automate2022", "Stopped", "Running")]
    [InlineData("/stopam", "Automate2022", "Running", "Stopped")]
    public void SwitchBringsItsServiceToItsStateOnlyOnce(string command, string service, string before, string after)
    {
        string file = Install(service, before);
        Assert.Equal(0, Run(command));
        Assert.Equal(after, File.ReadAllText(file));
        // A second run finds the service already in that state and must give 1 with the file
        // unchanged.
        Assert.Equal(1, Run(command));
        Assert.Equal(after, File.ReadAllText(file));
    }

    [Fact]
    public void NoSeveralOrUnknownSwitchGiveOne()
    {
        string file = Install("Automate2022", "Stopped");
        Assert.Equal(1, Run());
        // Two switches, even repeated ones, must fail like none at all.
        Assert.Equal(1, Run("/startam", "/startam"));
        Assert.Equal(1, Run("/startall"));
        Assert.Equal("Stopped", File.ReadAllText(file));
    }
}
