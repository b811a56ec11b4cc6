using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the app as example/ does, on a new data folder, with the log kept and the server
/// stand-in (one for all tests, max 6) as its proxy.
/// </summary>
public abstract class AppTest : IDisposable
{
    protected static readonly string videos = Directory.CreateTempSubdirectory().FullName;
    protected readonly StringWriter log = new StringWriter();
    protected readonly string data = Directory.CreateTempSubdirectory().FullName;

    protected AppTest()
    {
        Console.SetOut(log);
        Example.Start(data);
    }

    public void Dispose() => Engine.Quit();

    static readonly int port;
    static Process server;

    static AppTest()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        StartServer();
        AppDomain.CurrentDomain.ProcessExit += (s, e) => server.Kill();
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
    }

    protected static void StartServer()
    {
        server = Process.Start(new ProcessStartInfo("dotnet", $"Server.dll --urls http://127.0.0.1:{port} --videos {videos} --max 6 --Logging:LogLevel:Default=Warning") { WorkingDirectory = AppContext.BaseDirectory });
        for (int i = 0; i < 100 && !Listening(port); i++) Thread.Sleep(100);
    }

    protected static void StopServer()
    {
        server.Kill();
        server.WaitForExit();
    }

    static bool Listening(int port)
    {
        try
        {
            using var client = new TcpClient("127.0.0.1", port);
            return true;
        }
        catch (SocketException)
        {
            return false;
        }
    }

    protected static void Run(params string[] lines)
    {
        foreach (var line in lines) Example.Run(line);
    }

    protected static void Frames(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / 0.02); i++) Engine.Frame();
    }

    /// <summary>
    /// Runs frames in real time, as wait does, until done holds, for ten seconds at most.
    /// </summary>
    protected static void WaitFor(Func<bool> done)
    {
        for (int i = 0; i < 500 && !done(); i++) Run("wait 0.02");
    }

    /// <summary>
    /// Runs to the dial's next report and waits until the server's reply has been logged.
    /// </summary>
    protected void Report()
    {
        int replies = log.ToString().Split("HERE=").Length;
        Frames(5.1f);
        WaitFor(() => log.ToString().Split("HERE=").Length > replies);
    }

    protected static GameObject Find(string path) => Example.Find(path);

    protected static RectTransform Rect(string path) => Find(path).GetComponent<RectTransform>();

    protected static string Scene => SceneManager.GetActiveScene().name;

    protected static string TextOf(string path) => Find(path).GetComponent<Text>().text;

    protected static Color ColorOf(string path) => Find(path).GetComponent<Image>().color;

    protected static bool Active(string path) => Find(path).activeSelf;

    protected static readonly Color blue = new Color(0.1f, 0.4f, 0.8f), green = new Color(0.2f, 0.7f, 0.3f);
}
