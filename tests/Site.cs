/*
 * Finds the repository root by walking up from the test binaries to the folder that holds a file
 * named run. It then copies logo.gif to custom.gif, runs "bash run" there, and polls Example.aspx
 * once a second until it succeeds. Tests send requests through Client and read the App_Data logs
 * through Log. Dispose ends the server and removes the copied image.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Threading;

/// <summary>
/// Starts the site with the README's start command, waits until it answers, and stops it after the tests.
/// </summary>
public class Site : IDisposable
{
    public readonly string Root;
    public readonly HttpClient Client = new HttpClient { BaseAddress = new Uri("http://127.0.0.1:8080/") };
    private readonly Process server;

    public Site()
    {
        Root = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(Root, "run")))
        {
            // Trimming the trailing slash makes GetDirectoryName return the parent folder instead
            // of the same folder.
            Root = Path.GetDirectoryName(Root.TrimEnd('/'));
        }
        // Overwrite is on, so a copy left behind by an earlier run does not make the copy fail.
        File.Copy(Images("logo.gif"), Images("custom.gif"), true);
        server = Process.Start(new ProcessStartInfo("bash", "run") { WorkingDirectory = Root });
        // i counts failed polls, so 120 failures at one second apiece (about two minutes) end in
        // TimeoutException.
        for (int i = 0; !Answers(); i++)
        {
            if (i == 120)
            {
                throw new TimeoutException("The site did not answer on 127.0.0.1:8080.");
            }
            Thread.Sleep(1000);
        }
    }

    public string Images(string file)
    {
        return Path.Combine(Root, "src", "images", file);
    }

    public string Log(string file)
    {
        string path = Path.Combine(Root, "src", "App_Data", file);
        // A missing log reads as empty, which gives a length-0 starting point.
        return File.Exists(path) ? File.ReadAllText(path) : "";
    }

    private bool Answers()
    {
        try
        {
            // A non-success status counts as not ready. A refused connection surfaces through
            // Result as AggregateException.
            return Client.GetAsync("Example.aspx").Result.IsSuccessStatusCode;
        }
        catch (AggregateException)
        {
            return false;
        }
    }

    public void Dispose()
    {
        // Killing the whole process tree also stops the server that bash started, not just bash.
        server.Kill(true);
        File.Delete(Images("custom.gif"));
    }
}
