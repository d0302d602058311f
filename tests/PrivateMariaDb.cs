using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace Tests
{
    /// <summary>
    /// One private MariaDB server for the whole test run (stubs/mariadb/start.sh: own data folder,
    /// 127.0.0.1, user root without password), stopped when the test process ends.
    /// </summary>
    public static class PrivateMariaDb
    {
        private static readonly Lazy<int> port = new Lazy<int>(Start);

        public static int Port => port.Value;

        public static string ConnectionString(string database = null) =>
            "Server=127.0.0.1;Port=" + Port + ";User ID=root;Password=;" + (database == null ? "" : "Database=" + database + ";");

        private static int Start()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int free = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            string folder = Path.Combine(Path.GetTempPath(), "backend-tests-mariadb-" + Environment.ProcessId);
            string script = Path.Combine(RepoRoot(), "stubs", "mariadb", "start.sh");
            using (var p = Process.Start(new ProcessStartInfo("bash", $"\"{script}\" \"{folder}\" {free}") { UseShellExecute = false }))
            {
                p.WaitForExit();
                if (p.ExitCode != 0) throw new InvalidOperationException("MariaDB did not start, see " + folder);
            }
            AppDomain.CurrentDomain.ProcessExit += (s, e) =>
            {
                try
                {
                    var server = Process.GetProcessById(int.Parse(File.ReadAllText(Path.Combine(folder, "mariadbd.pid")).Trim()));
                    server.Kill();
                    server.WaitForExit(10000);
                    Directory.Delete(folder, true);
                }
                catch { }
            };
            return free;
        }

        public static string RepoRoot()
        {
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "Backend.sln"))) dir = dir.Parent;
            return dir.FullName;
        }
    }
}
