/*
 * Gives the tests a private data folder and a local source of songs. A module initializer points
 * the local application data folder at a new temporary directory before any test runs. Songs are
 * found under stubs/songs beside the solution file, and SongServer serves them over HTTP, failing
 * the names it is given. Tests run one at a time because they share that folder, its settings file
 * and a fixed server port.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Seltavan.Tests
{
    static class TestSupport
    {
        public static readonly string SongsFolder = Path.Combine(FindRoot(), "stubs", "songs");

        // Songs and settings are kept in the local application data folder: one of the tests' own.
        [ModuleInitializer]
        public static void UseOwnDataFolder()
        {
            // On Linux, .NET takes LocalApplicationData from XDG_DATA_HOME, so setting it here,
            // ahead of any test code, sends LocalFolder into a new uniquely named temporary
            // directory.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory("seltavan").FullName);
        }

        public static string LocalFolder => Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

        public static void ForgetSongs()
        {
            // File.Delete does nothing for a missing file, so songs never downloaded are passed
            // over quietly.
            foreach (var file in Directory.GetFiles(SongsFolder))
                File.Delete(Path.Combine(LocalFolder, Path.GetFileName(file)));
        }

        static string FindRoot()
        {
            var dir = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "Seltavan.slnx"))) dir = Path.GetDirectoryName(dir);
            return dir;
        }
    }

    /// <summary>
    /// Serves stubs/songs over HTTP on this machine; the names in failing get a 500.
    /// </summary>
    sealed class SongServer : IDisposable
    {
        readonly HttpListener _listener = new HttpListener();
        readonly string[] _failing;

        public SongServer(int port, params string[] failing)
        {
            _failing = failing;
            Url = $"http://localhost:{port}/";
            _listener.Prefixes.Add(Url);
            _listener.Start();
            Task.Run(Serve);
        }

        public string Url { get; }

        public int Requests { get; private set; }

        async Task Serve()
        {
            // GetContextAsync throws once Dispose closes the listener, and that ends the loop.
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await _listener.GetContextAsync(); }
                catch (Exception) { return; }
                Requests++;
                // The path without its leading slash names a file in stubs/songs. A failing name
                // gets 500 even when the file exists, a missing file gets 404, and otherwise the
                // file's bytes go out with the default status 200.
                var name = context.Request.Url.AbsolutePath.TrimStart('/');
                var path = Path.Combine(TestSupport.SongsFolder, name);
                if (_failing.Contains(name)) context.Response.StatusCode = 500;
                else if (!File.Exists(path)) context.Response.StatusCode = 404;
                else await context.Response.OutputStream.WriteAsync(await File.ReadAllBytesAsync(path));
                context.Response.Close();
            }
        }

        public void Dispose() => _listener.Close();
    }
}
